// Stand-in for the maker's data-access library SecWiboDal, which can't be had here.
// CDAL runs the Org classes' calls on PostgreSQL (standing in for SQL Server) through Npgsql:
// - the Text command type with no arguments: the string is SQL and runs as given, a linked server's
//   four-part name (server.database.schema.object) read as this same server's database.schema.object;
// - otherwise the string names a routine, called as "select * from name($1, ...)". Each argument, given as
//   SQL Server literal text ('a''b', N'x', NULL, a number, a bare word), is turned back into its value and
//   bound untyped, so PostgreSQL casts it to the routine's parameter type;
// - a routine returning a refcursor hands back its result set, fetched in the same transaction.
using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace SecWiboDal
{
	public class CDAL
	{
		private static readonly Regex moLinkedName = new Regex(@"(?<![\w.])[A-Za-z_]\w*\.([A-Za-z_]\w*\.[A-Za-z_]\w*\.[A-Za-z_]\w*)(?![\w.])");

		private readonly NpgsqlConnection m_Conn;
		private NpgsqlTransaction m_Trans;
		private int m_RecordsAffected;
		private CmdType m_CmdType = CmdType.Text;

		public CmdType CmdType
		{
			get { return m_CmdType; }
			set { m_CmdType = value; }
		}

		//CDAL:connects with the setting FIHORGDB.
		public CDAL() : this(CUtility.GetAppSettings("FIHORGDB"))
		{
		}

		public CDAL(string psConnection)
		{
			m_Conn = new NpgsqlConnection(psConnection);
		}

		public void BeginTrans()
		{
			Open();
			m_Trans = m_Conn.BeginTransaction();
		}

		public void CommitTrans()
		{
			m_Trans.Commit();
			m_Trans = null;
		}

		public void RollbackTrans()
		{
			if (m_Trans != null)
			{
				m_Trans.Rollback();
				m_Trans = null;
			}
		}

		//CloseConn:a transaction still open is rolled back; may be called again.
		public void CloseConn()
		{
			m_Trans = null;
			m_Conn.Close();
		}

		public IDataReader ExecReader(string psCmd, params object[] poArgs)
		{
			return Run(psCmd, poArgs).CreateDataReader();
		}

		public int ExecNonQuery(string psCmd, params object[] poArgs)
		{
			Run(psCmd, poArgs);
			return m_RecordsAffected;
		}

		//ExecScalar:first value of the first row, null if none.
		public object ExecScalar(string psCmd, params object[] poArgs)
		{
			DataTable loTable = Run(psCmd, poArgs);
			if (loTable.Rows.Count == 0 || loTable.Columns.Count == 0)
				return null;
			return loTable.Rows[0][0];
		}

		public string ExecString(string psCmd, params object[] poArgs)
		{
			object loValue = ExecScalar(psCmd, poArgs);
			return loValue == null || loValue == DBNull.Value ? "" : Convert.ToString(loValue, CultureInfo.InvariantCulture);
		}

		public int ExecInt(string psCmd, params object[] poArgs)
		{
			object loValue = ExecScalar(psCmd, poArgs);
			return loValue == null || loValue == DBNull.Value ? 0 : Convert.ToInt32(loValue);
		}

		public bool ExecBoolean(string psCmd, params object[] poArgs)
		{
			object loValue = ExecScalar(psCmd, poArgs);
			return loValue == null || loValue == DBNull.Value ? false : Convert.ToBoolean(loValue);
		}

		public DataSet GetDataSet(string psCmd, params object[] poArgs)
		{
			DataSet loSet = new DataSet();
			loSet.Tables.Add(Run(psCmd, poArgs));
			return loSet;
		}

		public DataTable GetDataTable(string psCmd, params object[] poArgs)
		{
			return Run(psCmd, poArgs);
		}

		private void Open()
		{
			if (m_Conn.State != ConnectionState.Open)
				m_Conn.Open();
		}

		//Run:one call, in the caller's transaction or in one of its own, its rows read whole.
		private DataTable Run(string psCmd, object[] poArgs)
		{
			Open();
			NpgsqlTransaction loTrans = m_Trans ?? m_Conn.BeginTransaction();
			try
			{
				DataTable loTable;
				string lsCursor = null;
				using (NpgsqlCommand loCmd = BuildCommand(psCmd, poArgs))
				using (NpgsqlDataReader loDr = loCmd.ExecuteReader())
				{
					if (loDr.FieldCount == 1 && loDr.GetDataTypeName(0) == "refcursor" && loDr.Read() && !loDr.IsDBNull(0))
						lsCursor = loDr.GetString(0);
					loTable = lsCursor == null ? Fill(loDr) : new DataTable();
					m_RecordsAffected = loDr.RecordsAffected;
				}
				if (lsCursor != null)
				{
					using (NpgsqlCommand loFetch = new NpgsqlCommand("fetch all from \"" + lsCursor.Replace("\"", "\"\"") + "\"", m_Conn))
					using (NpgsqlDataReader loDr = loFetch.ExecuteReader())
					{
						loTable = Fill(loDr);
					}
				}
				if (m_Trans == null)
					loTrans.Commit();
				return loTable;
			}
			catch
			{
				if (m_Trans == null)
					loTrans.Rollback();
				throw;
			}
		}

		private NpgsqlCommand BuildCommand(string psCmd, object[] poArgs)
		{
			NpgsqlCommand loCmd = new NpgsqlCommand();
			loCmd.Connection = m_Conn;
			if (m_CmdType == CmdType.Text && poArgs.Length == 0)
			{
				loCmd.CommandText = moLinkedName.Replace(psCmd, "$1");
				return loCmd;
			}
			StringBuilder lsSql = new StringBuilder("select * from " + psCmd + "(");
			for (int i = 0; i < poArgs.Length; i++)
			{
				lsSql.Append(i == 0 ? "$" : ", $").Append(i + 1);
				NpgsqlParameter loParam = new NpgsqlParameter();
				loParam.NpgsqlDbType = NpgsqlDbType.Unknown;
				loParam.Value = ToValue(poArgs[i]);
				loCmd.Parameters.Add(loParam);
			}
			loCmd.CommandText = lsSql.Append(")").ToString();
			return loCmd;
		}

		//ToValue:the value that an argument's SQL Server literal text stands for.
		private static object ToValue(object poArg)
		{
			if (poArg == null || poArg == DBNull.Value)
				return DBNull.Value;
			string lsArg = poArg as string;
			if (lsArg == null)
				return Convert.ToString(poArg, CultureInfo.InvariantCulture);
			lsArg = lsArg.Trim();
			if (lsArg.StartsWith("N'", StringComparison.OrdinalIgnoreCase))
				lsArg = lsArg.Substring(1);
			if (lsArg.Length >= 2 && lsArg[0] == '\'' && lsArg[lsArg.Length - 1] == '\'')
				return lsArg.Substring(1, lsArg.Length - 2).Replace("''", "'");
			if (string.Equals(lsArg, "NULL", StringComparison.OrdinalIgnoreCase))
				return DBNull.Value;
			return lsArg;
		}

		private static DataTable Fill(IDataReader poDr)
		{
			DataTable loTable = new DataTable();
			for (int i = 0; i < poDr.FieldCount; i++)
				loTable.Columns.Add(poDr.GetName(i), poDr.GetFieldType(i));
			object[] loValues = new object[poDr.FieldCount];
			while (poDr.Read())
			{
				poDr.GetValues(loValues);
				loTable.Rows.Add(loValues);
			}
			return loTable;
		}
	}
}
