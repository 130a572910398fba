// Stand-in for the maker's data-access library SecWiboDal, which can't be had here.
// Helpers that write SQL Server literal text, as the Org classes pass their arguments to CDAL.
using System;
using System.Globalization;

namespace SecWiboDal
{
	public class CUtility
	{
		//Quote:a SQL string literal, quotes doubled.
		public static string Quote(string psValue)
		{
			return "'" + (psValue == null ? "" : psValue.Replace("'", "''")) + "'";
		}

		//ToSQL:the literal of a value for its kind, STRING, DATE or NUMBER.
		//A STRING is always a quoted literal; an empty date (DateTime.MinValue) is NULL.
		public static string ToSQL(object poValue, string psType)
		{
			bool lbEmpty = poValue == null || poValue == DBNull.Value;
			switch (psType.ToUpper())
			{
				case "DATE":
					if (lbEmpty || Convert.ToDateTime(poValue) == DateTime.MinValue)
						return "NULL";
					return Quote(Convert.ToDateTime(poValue).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
				case "NUMBER":
					return lbEmpty ? "NULL" : Convert.ToString(poValue, CultureInfo.InvariantCulture);
				default:
					return Quote(lbEmpty ? "" : Convert.ToString(poValue, CultureInfo.InvariantCulture));
			}
		}

		public static int BoolToInt(bool pbValue)
		{
			return pbValue ? 1 : 0;
		}

		public static bool InList(string psValue, string[] psList)
		{
			return Array.IndexOf(psList, psValue) >= 0;
		}

		//GetAppSettings:the setting of that name, from the environment variable standing for the web.config value.
		public static string GetAppSettings(string psKey)
		{
			return Environment.GetEnvironmentVariable(psKey);
		}
	}
}
