/*
 * Maps one row of a position table onto an object and reads and writes it through CDAL stored
 * procedures. Every loading path (the key constructor, Load, LoadPage, LoadAll, LoadBySql) fills
 * objects through DataFromSource, which marks them as existing records. Save turns the IsNewAdded
 * and IsDeleted flags into a NEW, EDIT or DELETE call, or into no call at all. Each database
 * method opens its own CDAL and closes it in a finally block, except Save, which can use a CDAL
 * passed in by the caller. GetPositionName builds on Exists and the key constructor.
 */
using System;
using SecWiboDal;

namespace Org		
{
	/// <summary> 
	/// <title>CPosition Class</title> 
	/// <version>1.0</version> 
	/// <summary>
	/// Main Database Name : SecWibo
	/// </summary> 
	/// <remark>
	/// CPosition.cs Database : SecWibo
	/// Table : Position
	/// 
	/// Structures:
	/// PositionID : 
	/// CName : 
	/// EName : 
	/// LevelNo : 
	/// Note : 
	/// LUpBy : 
	/// LUpDt : 
	/// </remark> 
	/// </summary>
	public class CPosition
	{
		#region Class Public Feature Data
		/// <summary>
		/// Every exception thrown here starts with this name, so a wrapped message still shows
		/// which class raised it.
		/// </summary>
		public static readonly string ClassName = "CPosition";
		#endregion

		#region Class Private Data
		private string m_PositionID;
		private string m_CName;
		private string m_EName;
		private int m_LevelNo;
		private string m_Note;
		private string m_LUpBy;
		private DateTime m_LUpDt;

		//附加的，不属于数据库的字段
		private string m_NewCode;
		/// <summary>
		/// This flag and m_IsDeleted together decide what Save sends; SetDefaultValue and
		/// DataFromSource are what set them.
		/// </summary>
		private bool m_IsNewAdded;
		private bool m_IsDeleted;
		/// <summary>
		/// No constructor sets this, so it stays null until CallLanguage is assigned.
		/// </summary>
		private string m_CallerLanguage;
		#endregion
		
		#region Properties
		//属性定义		
		/// <summary>
		/// PositionID(get or set);
		/// nchar 
		/// not nullable.
		/// </summary>
		public string PositionID
		{
			get{return m_PositionID;}
			set{m_PositionID = value;}
		}

		/// <summary>
		/// Chinese Name(nullable;get or set);
		/// nchar 
		/// not nullable.
		/// </summary>
		public string CName
		{
			get{return m_CName;}
			set{m_CName = value;}
		}

		/// <summary>
		/// English Name(get or set);
		/// nvarchar 
		/// not nullable.
		/// </summary>
		public string EName
		{
			get{return m_EName;}
			set{m_EName = value;}
		}

		/// <summary>
		/// LevelNo(get or set);
		/// int 
		/// not nullable.
		/// </summary>
		public int LevelNo
		{
			get{return m_LevelNo;}
			set{m_LevelNo = value;}
		}

		/// <summary>
		/// Note(nullable;get or set);
		/// nvarchar 
		/// not nullable.
		/// </summary>
		public string Note
		{
			get{return m_Note;}
			set{m_Note = value;}
		}

		/// <summary>
		/// LUpBy(get or set);
		/// nvarchar 
		/// not nullable.
		/// </summary>
		public string LUpBy
		{
			get{return m_LUpBy;}
			set{m_LUpBy = value;}
		}

		/// <summary>
		/// LUpDt(get or set);
		/// datetime 
		/// not nullable.
		/// </summary>
		public DateTime LUpDt
		{
			get{return m_LUpDt;}
			set{m_LUpDt = value;}
		}

		/// <summary>
		/// NewCode(get or set);
		/// nvarchar 
		/// not nullable.
		/// </summary>
		public string NewCode
		{
			get{return m_NewCode;}
			set{m_NewCode = value;}
		}
		
		/// <summary>
		/// Is New Added Record(get or set)
		/// </summary>
		public bool IsNewAdded
		{
			get{return m_IsNewAdded;}
			set{m_IsNewAdded = value;}
		}

		/// <summary>
		/// Is Deleted Record(get or set)
		/// </summary>
		public bool IsDeleted
		{
			get{return m_IsDeleted;}
			set{m_IsDeleted = value;}
		}

		/// <summary>
		/// 呼叫语言变量(get or set):英文："en-us"，简体中文:"zh-cn",繁体中文:"zh-tw"
		/// </summary>
		public string CallLanguage
		{
			set
			{	
				// The value is lowercased before the check, so "ZH-CN" is accepted and stored as
				// "zh-cn".
				string lsLang = value.ToLower();
				if ( CUtility.InList(lsLang, new string[] {"zh-tw","zh-cn","en-us"}))
				{	m_CallerLanguage = lsLang;}
				else
				{	m_CallerLanguage = "en-us";
					// The field is reset to "en-us" before the throw, so a caller that catches the
					// exception still holds a supported language.
					throw new Exception(ClassName + ".CallLanguage:" + value + ",Language value is error or not supported.");
				}
			}
			get
			{	return m_CallerLanguage;}
		}
		#endregion

		#region Constructors
		
		/// <summary>
		/// Constructor(Default)
		/// </summary>
		public CPosition()
		{	
			// A new instance starts as an unsaved record with empty strings, LevelNo 0 and LUpDt
			// at DateTime.MinValue, so its first Save sends NEW.
			SetDefaultValue();
		}

		/// <summary>
		/// Constructor(By Key)
		/// </summary>
		public CPosition(string psKey)
		{	
			// SetDefaultValue is not called here; Load either fills every field from the row or
			// throws, so an unknown key makes construction fail.
			Load(psKey);
		}
		#endregion

		#region Public Method
		
		/// <summary>
		/// Copy
		/// </summary>
		public CPosition Copy()
		{
			// The fresh object keeps its own defaults, so a copy always has IsNewAdded true and
			// IsDeleted false whatever the source's flags are, and CallLanguage is not copied.
			CPosition loPosition = new CPosition();
			
			loPosition.PositionID = this.m_PositionID;
			loPosition.CName = this.m_CName;
			loPosition.EName = this.m_EName;
			loPosition.LevelNo = this.m_LevelNo;
			loPosition.Note = this.m_Note;
			loPosition.LUpBy = this.m_LUpBy;
			loPosition.LUpDt = this.m_LUpDt;

			// NewCode is copied as well, so saving the copy sends the same NewCode value.
			loPosition.NewCode = this.NewCode;
			return loPosition;
		}

		/// <summary>
		/// Exist [PositionID]
		/// </summary>
		public static bool Exists (string pKey)
		{	System.Data.IDataReader ldr = null;
			bool lbReturn = false;
			CDAL loDAL = new CDAL();

			pKey = CUtility.ToSQL(pKey,"STRING");
			
			try
			{
				loDAL.CmdType = CmdType.StoredProcedure;
				// Exists uses the same 'ONE' query as Load but only checks whether a row came
				// back; it never reads the row.
				ldr = loDAL.ExecReader("BPositionSelDel_sp","'zh-tw'","'ONE'",pKey);

				if (ldr.Read())
				{	lbReturn = true;
				}
			}
				
			catch (Exception e)
			{	throw new Exception(ClassName + ":Error occurred.-->" + e.Message);}
			finally
			{	
				// ldr stays null when ExecReader throws, which is why the reader is checked before
				// it is closed.
				if (ldr != null)
				{	
					if (!ldr.IsClosed)	ldr.Close();

					ldr.Dispose();
				}
					
				loDAL.CloseConn();
			}
			return lbReturn;
		}

		
		///<summary>
		///Load
		///</summary>
		public bool Load( string pKey)
		{	System.Data.IDataReader ldr = null;
			bool lbReturn = false;
			CDAL loDAL = new CDAL();

			pKey = CUtility.ToSQL(pKey,"STRING");

			try
			{
				loDAL.CmdType = CmdType.StoredProcedure;
				ldr = loDAL.ExecReader("BPositionSelDel_sp","'zh-tw'","'ONE'",pKey);

				// A missing row throws, so this method never returns false normally; the catch
				// below wraps that error again, which gives "CPosition:Error
				// occurred.-->CPosition.Load:Not found : " plus the key.
				if (ldr.Read())
				{	DataFromSource(ldr);
					lbReturn = true;
				}
				else
				{	throw new Exception(ClassName + ".Load:Not found : " + pKey );}
			}
				
			catch (Exception e)
			{	throw new Exception(ClassName + ":Error occurred.-->" + e.Message);	}
			finally
			{	
				if (ldr != null)
				{	if (!ldr.IsClosed)	ldr.Close();
					ldr.Dispose();
				}	
				loDAL.CloseConn();
			}
			return lbReturn;
		}

		
		/// <summary>
		/// Load By Pages, return all records in a page.
		/// </summary>
		public static CPositions LoadPage( int pnPageIndex, int pnPageSize)
		{	
			CPosition loPosition;
			CPositions loPositions = null;
			System.Data.IDataReader ldr = null;
			CDAL loDAL = new CDAL();

			try
			{	
				loPositions = new CPositions();

				loDAL.CmdType = CmdType.StoredProcedure;
				// The page index and size go to the procedure's 'PAGE' mode as given. No rows give
				// an empty collection, and an error is thrown, so the result is never null.
				ldr = loDAL.ExecReader("BPositionSelDel_sp","'zh-tw'","'PAGE'",pnPageIndex,pnPageSize);

				while (ldr.Read())
				{	
					loPosition = new CPosition();
					loPosition.DataFromSource(ldr);
					loPositions.Add(loPosition);
					loPosition = null;
				}
				
			}
				
			catch (Exception e)
			{	throw new Exception(ClassName + ".LoadPage:" + e.Message);	}
			finally
			{	if (ldr != null)
				{	if (!ldr.IsClosed)	ldr.Close();
					ldr.Dispose();
				}
				loDAL.CloseConn();
			}
			return loPositions;
		}

		
		///<summary>
		///Load By Sql
		///</summary>
		public static CPositions LoadBySql(string psSql)
		{	
			CPosition loPosition;
			CPositions loPositions = null;
			System.Data.IDataReader ldr = null;
			CDAL loDAL = new CDAL();

			try
			{	
				loPositions = new CPositions();

				loDAL.CmdType = CmdType.Text;
				// The caller's text runs as-is; its result must have every column DataFromSource
				// reads by name, or the column lookup fails and the load throws.
				ldr = loDAL.ExecReader(psSql);

				while (ldr.Read())
				{	
					loPosition = new CPosition();
					loPosition.DataFromSource(ldr);
					loPositions.Add(loPosition);
					loPosition = null;
				}
				loDAL.CloseConn();
			}
				
			catch (Exception e)
			{	throw new Exception(ClassName + ".LoadBySql:" + e.Message);	}
			finally
			{	if (ldr != null)
				{	
					if (!ldr.IsClosed)	ldr.Close();
					ldr.Dispose();
				}
				loDAL.CloseConn();
			}
			
			return loPositions;
		}

		
		/// <summary>
		/// Load ALL
		/// </summary>
		public static CPositions LoadAll()
		{	
			CPosition loPosition;
			CPositions loPositions = null;
			System.Data.IDataReader ldr = null;
			CDAL loDAL = new CDAL();

			try
			{	
				loPositions = new CPositions();

				loDAL.CmdType = CmdType.StoredProcedure;
				ldr = loDAL.ExecReader("BPositionSelDel_sp","'zh-tw'","'ALL'");

				while (ldr.Read())
				{	
					loPosition = new CPosition();
					loPosition.DataFromSource(ldr);
					loPositions.Add(loPosition);
					loPosition = null;
				}
				
			}
				
			catch (Exception e)
			{	throw new Exception(ClassName + ".LoadAll:" + e.Message);	}
			finally
			{	if (ldr != null)
				{	if (!ldr.IsClosed)	ldr.Close();
					ldr.Dispose();
				}
				loDAL.CloseConn();
			}
			
			return loPositions;
		}


		/// <summary>
		/// Save data into database
		/// </summary>
		public bool Save(CDAL poDAL)
		{	
			string sCommand = "";
			CDAL loDAL;

			// An empty key is rejected before any command is chosen, even for a delete.
			if ( PositionID.Length == 0 )
			{
				throw new Exception(ClassName + ".Save:PositionID can not be empty.");
			}
			
			// The decision works like this: new and deleted returns true with no database call,
			// since the row was never stored; new gives NEW; existing and deleted gives DELETE;
			// existing gives EDIT.
			if (IsNewAdded)
			{
				if (IsDeleted)
				{	return true;
				}
				
				sCommand = "NEW";
			}
			else
			{	if (IsDeleted)
				{	sCommand = "DELETE";
				}
				else
				{	sCommand = "EDIT";	}	
			}
			
			// When the caller passes a DAL, several saves can share one connection; the caller
			// then owns it and must close it.
			if (poDAL == null )
			{	loDAL = new CDAL();				}
			else
			{	loDAL = poDAL;					}	//获取外部传入的变量
		
			try
			{	
				#region Save to Database
				if (sCommand == "DELETE")
				{
					loDAL.CmdType = CmdType.StoredProcedure;
					// This DELETE sends only the key; both Delete methods also send an updater
					// name.
					loDAL.ExecNonQuery("BPositionSelDel_sp","'zh-tw'","'DELETE'",CUtility.ToSQL(this.PositionID,"STRING"));
				}
				else
				{
					loDAL.CmdType = CmdType.StoredProcedure;
					// CName and Note have "N" put in front of their converted text, while EName
					// and the other strings do not. For a loaded record NewCode starts equal to
					// the key read from the database; for a new one it is empty unless set.
					loDAL.ExecNonQuery("BPositionNewEdt_sp","'zh-tw'",sCommand,CUtility.ToSQL(m_PositionID,"STRING"),
						"N" + CUtility.ToSQL(m_CName,"STRING") ,
						CUtility.ToSQL(m_EName,"STRING"),
						m_LevelNo,
						"N" + CUtility.ToSQL(m_Note,"STRING"),
						CUtility.ToSQL(m_LUpBy,"STRING"),	
						CUtility.ToSQL(m_LUpDt,"DATE"),	
						CUtility.ToSQL(NewCode,"STRING")
					);
				}
				#endregion
				
				// Only a connection created by this method is closed here; a connection passed in
				// is left open for the caller.
				if (poDAL == null)
				{	loDAL.CloseConn();}
				return true;
			}
			catch (Exception e)
			{	
				// The same ownership rule holds on failure before the rethrow, so Save either
				// returns true or throws.
				if (poDAL == null)
				{	loDAL.CloseConn();
				}
				throw new Exception(ClassName + ".Save:" + e.Message);
			}
		}


		/// <summary>
		/// Delete Record(Self)
		/// </summary>
		public bool Delete(string psLUpBy)
		{	
			CDAL loDAL;
			
			if ( PositionID.Length == 0 )
			{
				throw new Exception(ClassName + ".Delete:PositionID can not be empty.");
			}

			loDAL = new CDAL();
			try
			{	
				#region Delete From Database
				loDAL.CmdType = CmdType.StoredProcedure;
				// This delete runs at once on its own connection; it ignores the IsNewAdded and
				// IsDeleted flags and leaves them unchanged.
				loDAL.ExecNonQuery("BPositionSelDel_sp","'zh-tw'","'DELETE'",CUtility.ToSQL(this.PositionID,"STRING"),CUtility.ToSQL(psLUpBy,"STRING"));
				#endregion
			}
			catch (Exception e)
			{	
				throw new Exception(ClassName + ".Delete:" + e.Message);
			}
			finally
			{	loDAL.CloseConn();}
			return true;
		}


		/// <summary>
		/// Delete Record(static)
		/// </summary>
		public static bool Delete(string psLUpBy, string psKey)
		{	
			CDAL loDAL;
			
			if ( psKey.Length == 0 )
			{
				throw new Exception(ClassName + ".Delete:PositionID can not be empty.");
			}

			loDAL = new CDAL();
			try
			{	
				#region Delete From Database
				psKey = CUtility.ToSQL(psKey,"STRING");
				
				loDAL.CmdType = CmdType.StoredProcedure;
				loDAL.ExecNonQuery("BPositionSelDel_sp","'zh-tw'","'DELETE'",psKey,CUtility.ToSQL(psLUpBy,"STRING"));
				#endregion
			}
			catch (Exception e)
			{	
				throw new Exception(ClassName + ".Delete:" + e.Message);
			}
			finally
			{	loDAL.CloseConn();}
			return true;
		}
		#endregion
	
		#region Public Advanced Method
		
		/// <summary>
		/// Get Position Name
		/// </summary>
		public static string GetPositionName(string psPosID,params string[] psLang)
		{
			string lsName = "";			
			CPosition loPosition;

			// An empty ID returns "" without reaching the database.
			if (psPosID == "") return "";			
			try{
				// The name costs two round trips, Exists and then the key constructor's Load; any
				// exception on the way yields "".
				if (Exists(psPosID) == false) return "";
	
				loPosition = new CPosition(psPosID);
				// Only "zh-tw", in any case, selects CName; any other given language selects
				// EName, and no language selects CName.
				if (psLang.Length > 0)
				{	if (psLang[0].ToLower() == "zh-tw")
					{	lsName = loPosition.CName;	}
					else
					{	lsName = loPosition.EName;	}
				}
				else
				{	lsName = loPosition.CName;	}
			}
			catch (Exception)
			{	lsName = "";}
			return lsName;
		}
		#endregion

		#region Class Private Method

		private void SetDefaultValue()
		{
			m_IsNewAdded = true;
			m_IsDeleted = false;

			m_PositionID = "";
			m_CName = "";
			m_EName = "";
			m_Note = "";
			m_NewCode = "";
		}

		public void DataFromSource(System.Data.IDataReader pdr)
		{
			// Reading from the database marks the object as existing, so its next Save sends EDIT,
			// or DELETE once IsDeleted is set.
			m_IsNewAdded = false;
			m_IsDeleted = false;

			m_PositionID = Convert.ToString(pdr["PositionID"] != DBNull.Value ? pdr["PositionID"] : string.Empty);
			m_CName = Convert.ToString(pdr["CName"] != DBNull.Value ? pdr["CName"] : string.Empty);
			m_EName = Convert.ToString(pdr["EName"] != DBNull.Value ? pdr["EName"] : string.Empty);
			// A NULL LevelNo becomes 0.
			m_LevelNo = Convert.ToInt32(pdr["LevelNo"] != DBNull.Value ? pdr["LevelNo"] : 0);
			m_Note = Convert.ToString(pdr["Note"] != DBNull.Value ? pdr["Note"] : string.Empty);
			m_LUpBy = Convert.ToString(pdr["LUpBy"] != DBNull.Value ? pdr["LUpBy"] : string.Empty);
			// A NULL date passes null to Convert.ToDateTime, which returns DateTime.MinValue.
			m_LUpDt = Convert.ToDateTime(pdr["LUpDt"] == DBNull.Value ? null : pdr["LUpDt"]);
			
			// NewCode starts equal to the loaded key.
			NewCode = m_PositionID;
		}
		#endregion
	}
}
