/*
 * Reads and writes department-to-supervisor rows through CDAL, where each row holds a department,
 * a supervisor, a COEarlier flag and a note. Reads go through BDeptCOSupvSelDel_sp with a mode
 * literal, and DataFromSource maps each row onto an instance. Save sends NEW, EDIT or DELETE to
 * BDeptCOSupvNewEdt_sp, choosing the action from the IsNewAdded and IsDeleted flags. Static
 * helpers call database functions to test department membership or to resolve an employee's
 * department to a supervisor. Methods that build their own CDAL close it in finally, and those
 * that accept one leave closing it to the caller.
 */
using System;
using SecWiboDal;
using System.Data;

namespace Org
{
	/// <summary>
	/// Class name: CDeptCOSupv.cs
	/// Description: [] Code Object Class bDeptCOSupv
	/// Create date: 2008/5/26.
	/// </summary>
	
	public class CDeptCOSupv
	{

		#region Private constants
		/// <summary>
		/// App-settings key for the connection string used only by IsCOEarlier, GetCOSupvID and
		/// GetCOSupvID_Old; every other method uses the default CDAL constructor.
		/// </summary>
		private const string msOrgDB = "FIHORGDB";
		#endregion
		
		#region Private variables
		
		/*Table fields var*/
		private string m_DeptID;
		private string m_DeptName;
		private string m_SupvID;
		private string m_SupvName;
		/// <summary>
		/// Filled from the COEarlier column, with a database null read as false, and sent to the
		/// database through CUtility.BoolToInt on save.
		/// </summary>
		private bool m_COEarlier;
		private string m_Note;
		/// <summary>
		/// DataFromSource sets this equal to DeptID, and Save sends it as the last parameter of the
		/// NEW or EDIT call.
		/// </summary>
		private string m_NewCode;

		// Extended properties variable
		private bool m_IsNewAdded;
		/// <summary>
		/// Read with m_IsNewAdded by Save to choose the database action.
		/// </summary>
		private bool m_IsDeleted;
		// Seq: 1,2,3...
		private int m_AddedOrderNo;
		
		// Language of the caller
		private string m_CallerLanguage;

		/// <summary>
		/// Rebuilt on every read of Department, so it acts as a holder rather than a cache.
		/// </summary>
		private CDepartment m_Department;
		private CEmployee m_COSupervisor;
		#endregion

		public static readonly string ClassName = "CDeptCOSupv";
		
		#region Table fields property
		public string DeptID
		{
			get { return m_DeptID ; }
			set { m_DeptID = value ; }
		}
		
		public string DeptName
		{
			get { return m_DeptName ; }
			set { m_DeptName = value ; }
		}
		
		public string SupvID
		{
			get { return m_SupvID ; }
			set { m_SupvID = value ; }
		}
		
		public string SupvName
		{
			get { return m_SupvName ; }
			set { m_SupvName = value ; }
		}
		
		public bool COEarlier
		{
			get { return m_COEarlier ; }
			set { m_COEarlier = value ; }
		}
		
		public string Note
		{
			get { return m_Note ; }
			set { m_Note = value ; }
		}
		
		public string NewCode
		{
			get { return m_NewCode ; }
			set { m_NewCode = value ; }
		}
		
		public bool IsNewAdded
		{
			get { return m_IsNewAdded ; }
			set { m_IsNewAdded = value ; }
		}
		
		public bool IsDeleted
		{
			get { return m_IsDeleted ; }
			set { m_IsDeleted = value ; }
		}
		
		public int AddedOrderNo
		{
			get
			{
				return m_AddedOrderNo;
			}
			set
			{
				m_AddedOrderNo = value;
			}
		}

		public string CallerLanguage
		{
			get
			{
				return m_CallerLanguage;
			}
			set
			{
				m_CallerLanguage = value;
			}
		}
		#endregion

		#region Get/Set associated object
		/// <summary>
		/// Each read calls CDepartment.Exists and then builds a new CDepartment, which means two
		/// lookups per access; returns null when DeptID is empty or unknown.
		/// </summary>
		public CDepartment	Department 
		{
			get
			{
				if (m_DeptID != "")
				{
					if (CDepartment.Exists(DeptID))
						m_Department = new CDepartment(m_DeptID);
					else 
						m_Department = null;
				}
				else
				{
					m_Department = null;
				}

				return m_Department;
			}
		}

		/// <summary>
		/// Works like Department: each read checks CEmployee.Exists for SupvID and builds a new
		/// CEmployee, or returns null.
		/// </summary>
		public CEmployee	COSupervisor 
		{
			get
			{
				if (m_SupvID != "")
				{
					if (CEmployee.Exists(SupvID))
						m_COSupervisor = new CEmployee(m_SupvID);
					else 
						m_COSupervisor = null;
				}
				else
				{
					m_COSupervisor = null;
				}

				return m_COSupervisor;
			}
		}
		#endregion

		#region Constructor
		
		public CDeptCOSupv()
		{
			SetDefaultValue();
		}

		/// <summary>
		/// The instance is filled by DataFromSource, so it counts as persisted. A missing key
		/// throws from Load, so no half-built object is returned.
		/// </summary>
		public CDeptCOSupv(string psKey)
		{
			Load(psKey);
		}

		#endregion

		#region Copy
		/// <summary>
		/// CallerLanguage and the associated objects are not copied. The copy keeps AddedOrderNo,
		/// but the CDeptCOSupvs copy constructor then replaces it.
		/// </summary>
		public CDeptCOSupv Copy()
		{
			CDeptCOSupv loObj = new CDeptCOSupv();

			loObj.DeptID = m_DeptID;
			loObj.DeptName = m_DeptName;
			loObj.SupvID = m_SupvID;
			loObj.SupvName = m_SupvName;
			loObj.COEarlier = m_COEarlier;
			loObj.Note = m_Note;
			loObj.NewCode = m_NewCode;
			loObj.IsNewAdded = m_IsNewAdded;
			loObj.IsDeleted = m_IsDeleted;
			loObj.AddedOrderNo = m_AddedOrderNo;
			
			return loObj;
		}
		#endregion

		#region Exists
		/// <summary>
		/// Runs the procedure in EXISTS mode and converts the scalar with Convert.ToBoolean. A
		/// failure is rethrown with only the inner message kept.
		/// </summary>
		public static bool Exists(string psKey)
		{
			object loResult = null;
			bool lbExists = false;
			CDAL loDAL = null;
			try
			{
				loDAL = new CDAL();
				loDAL.CmdType = CmdType.StoredProcedure;
				loResult = loDAL.ExecScalar("BDeptCOSupvSelDel_sp"
					, "'zh-tw'"
					, "'EXISTS'"
					, CUtility.Quote(psKey)
					);
				if (Convert.ToBoolean(loResult))
					lbExists = true;
				else
					lbExists = false;
			}
			catch (Exception loEx)
			{
				throw new Exception(ClassName + ".Exists:Error occurred.-->" + loEx.Message);
			}
			finally
			{
				loDAL.CloseConn();
			}
			return lbExists;

		}
		#endregion

		#region Load
		/// <summary>
		/// Runs the procedure in ONE mode and reads only the first row returned.
		/// </summary>
		public bool Load(string psKey)
		{
			IDataReader loDr = null;
			CDAL loDAL = null ;
			bool lbSuccess = false;

			try
			{
				loDAL = new CDAL();
				loDAL.CmdType = CmdType.StoredProcedure;
				loDr = loDAL.ExecReader("BDeptCOSupvSelDel_sp"
					, "'zh-tw'"
					, "'ONE'"
					, CUtility.Quote(psKey)
					);
				if (loDr.Read())
				{
					DataFromSource(loDr);
					lbSuccess = true;
				}
				else
				{
					// Thrown inside the try, so the catch wraps it again, giving a message like
					// "CDeptCOSupv.Load:Error occurred.-->CDeptCOSupv.Load:Not found:A01".
					throw new Exception(ClassName + ".Load:Not found:" + psKey);
				}
			}
			catch (Exception loEx)
			{
				throw new Exception(ClassName + ".Load:Error occurred.-->" + loEx.Message);
			}
			finally
			{
				if (loDr != null)
				{
					if (!loDr.IsClosed)
						loDr.Close();
					loDr.Dispose();
				}
				loDAL.CloseConn();
			}
			return lbSuccess;

		}
		#endregion

		#region Load Page
		/// <summary>
		/// The page index and size go to the procedure as unquoted integers; how they map to rows
		/// is decided there. Rows are added through CDeptCOSupvs.Add, which numbers them 1, 2, 3 in
		/// reader order.
		/// </summary>
		public static CDeptCOSupvs LoadPage(int pnPageIndex, int pnPageSize)
		{
			CDeptCOSupv loObj;
			CDeptCOSupvs loObjs = null;
			IDataReader loDr = null;
			CDAL loDAL = null ;
			
			try
			{
				loObjs = new CDeptCOSupvs();
				loDAL = new CDAL();
				loDAL.CmdType = CmdType.StoredProcedure;
				loDr = loDAL.ExecReader("BDeptCOSupvSelDel_sp"
					,"'zh-tw'"
					, "'PAGE'"
					, pnPageIndex
					, pnPageSize
					);
				while(loDr.Read())
				{
					loObj = new CDeptCOSupv();
					loObj.DataFromSource(loDr);
					loObjs.Add(loObj);
					loObj = null;
				}
			}
			catch(Exception loEx)
			{
				throw new Exception(ClassName + ".LoadPage:" + loEx.Message);
			}
			finally
			{
				if (loDr != null)
				{
					if (!loDr.IsClosed)
						loDr.Close();
					loDr.Dispose();
				}
				loDAL.CloseConn();
			}
			return loObjs;
		}
		#endregion

		#region Load collection by sql
		/// <summary>
		/// psSql runs as plain text as given. Its result must contain every column that
		/// DataFromSource reads, or the indexer fails for the first row.
		/// </summary>
		public static CDeptCOSupvs LoadBySql(string psSql)
		{
			CDeptCOSupv loObj;
			CDeptCOSupvs loObjs = null;
			IDataReader loDr = null;
			CDAL loDAL = null ;
			
			try
			{
				loObjs = new CDeptCOSupvs();
				loDAL = new CDAL();
				loDAL.CmdType = CmdType.Text;
				loDr = loDAL.ExecReader(psSql);
				while(loDr.Read())
				{
					loObj = new CDeptCOSupv();
					loObj.DataFromSource(loDr);
					loObjs.Add(loObj);
					loObj = null;
				}
			}
			catch(Exception loEx)
			{
				throw new Exception(ClassName + ".LoadBySql:" + loEx.Message);
			}
			finally
			{
				if (loDr != null)
				{
					if (!loDr.IsClosed)
						loDr.Close();
					loDr.Dispose();
				}
				loDAL.CloseConn();
			}
			return loObjs;
		}
		#endregion

		#region Load all
		/// <summary>
		/// Runs ALL mode with only the language argument, and returns an empty collection when no
		/// rows come back.
		/// </summary>
		public static CDeptCOSupvs LoadAll()
		{
			CDeptCOSupv loObj;
			CDeptCOSupvs loObjs = null;
			IDataReader loDr = null;
			CDAL loDAL = null ;
			
			try
			{
				loObjs = new CDeptCOSupvs();
				loDAL = new CDAL();
				loDAL.CmdType = CmdType.StoredProcedure;
				loDr = loDAL.ExecReader("BDeptCOSupvSelDel_sp"
					, "'zh-tw'"
					, "'ALL'"
					);
				while(loDr.Read())
				{
					loObj = new CDeptCOSupv();
					loObj.DataFromSource(loDr);
					loObjs.Add(loObj);
					loObj = null;
				}
			}
			catch(Exception loEx)
			{
				throw new Exception(ClassName + ".LoadAll:" + loEx.Message);
			}
			finally
			{
				if (loDr != null)
				{
					if (!loDr.IsClosed)
						loDr.Close();
					loDr.Dispose();
				}
				loDAL.CloseConn();
			}
			return loObjs;
		}
		#endregion

		#region Insert/Update
		/// <summary>
		/// Save data to database. Insert new data or update
		/// exist data. poDAL is a tansaction
		/// </summary>
		/// <returns></returns>
		public bool Save(CDAL poDAL)
		{
			// The action is chosen from the flags: new and not deleted gives NEW, persisted and
			// deleted gives DELETE, and persisted and not deleted gives EDIT.
			string lsEdtID = "";
			CDAL loDAL;
			
			/*Check if key is empty*/
			if(m_DeptID.Length == 0)
			{
				throw new Exception(ClassName + ".Save:DeptID can not be empty.");
			}

			if (IsNewAdded)
			{
				// An object that was added and then removed before saving was never stored, so it
				// counts as saved without any database call.
				if (IsDeleted) // return a new added deleted item
					return true;

				lsEdtID = "NEW";
			}
			else
			{
				if (IsDeleted)
					lsEdtID = "DELETE";
				else
					lsEdtID = "EDIT";
			}
			
			// When the caller passes a CDAL, the call runs on that connection and it is not closed
			// here, so the caller must close it.
			if (poDAL == null)
			{
				loDAL = new CDAL();	// Create a transaction
			}
			else
			{
				loDAL = poDAL;
			}	
			
			try
			{
				// The DELETE path sends only the key to the NewEdt procedure, while the Delete
				// methods use the SelDel procedure with an updater ID.
				if (lsEdtID == "DELETE")
				{
					loDAL.CmdType = CmdType.StoredProcedure;
					loDAL.ExecNonQuery("BDeptCOSupvNewEdt_sp"
						, "'zh-tw'"
						, "'DELETE'"	// @LEdtID
						,CUtility.Quote(m_DeptID)	// @LDeptID
						);
				}
				else
				{
					loDAL.CmdType = CmdType.StoredProcedure;
					// Name and note literals get an N prefix so they reach the server as Unicode
					// strings; the IDs and NewCode are sent without one.
					loDAL.ExecNonQuery("BDeptCOSupvNewEdt_sp"
						,"'zh-tw'"
						, lsEdtID	// @LEdtID
						, CUtility.ToSQL(m_DeptID,"STRING")// @LDeptID
						, "N" + CUtility.ToSQL(m_DeptName,"STRING")// @LDeptName
						, CUtility.ToSQL(m_SupvID,"STRING")// @LSupvID
						, "N" + CUtility.ToSQL(m_SupvName,"STRING")// @LSupvName
						,CUtility.BoolToInt(m_COEarlier)
						, "N" + CUtility.ToSQL(m_Note,"STRING")// @LNote
						, CUtility.ToSQL(m_NewCode,"STRING")// @LNewCode
						);
				}
				
				// Only a connection opened by this call is closed, both here and in the catch.
				if (poDAL == null)
				{
					loDAL.CloseConn();
				}
				return true;
				
			}
			catch(Exception loEx)
			{
				if (poDAL == null)
				{
					loDAL.CloseConn();
				}
				throw new Exception(ClassName + ".Save:" + loEx.Message);
			}
		}
		#endregion

		#region Delete
		/// <summary>
		/// Deletes at once through SelDel DELETE mode with the key and psLUpBy. It does not set
		/// IsDeleted, so a later Save would still see the object as not deleted.
		/// </summary>
		public bool Delete( string psLUpBy, CDAL poDAL)
		{
			CDAL loDAL;
			
			/*Check if key is empty*/
			if(m_DeptID.Length == 0)
				throw new Exception(ClassName + ".Delete:DeptID can not be empty.");
			
			
			if (poDAL == null)
			{
				loDAL = new CDAL();	// Create a transaction
			}
			else
			{
				loDAL = poDAL;
			}	
			
			try
			{
				loDAL.CmdType = CmdType.StoredProcedure;
				loDAL.ExecNonQuery("BDeptCOSupvSelDel_sp"
					,"'zh-tw'"
					,"'DELETE'"
					,CUtility.Quote(m_DeptID), CUtility.Quote(psLUpBy));
			}
			catch(Exception loEx)
			{
				throw new Exception(ClassName + ".Delete:" + loEx.Message);
			}
			finally
			{
				if (poDAL == null)
				{
					loDAL.CloseConn();
				}
			}
			
			return true;
		}
		#endregion

		#region Delete(Static)
		/// <summary>
		/// Works like the instance Delete but needs no loaded object, and always opens and closes
		/// its own connection.
		/// </summary>
		public static bool Delete(string psLUpBy, string psKey)
		{
			
			/*Check if key is empty*/
			if(psKey.Length == 0)
				throw new Exception(ClassName + ".Delete:DeptID can not be empty.");
			
			CDAL loDAL= null;
			
			try
			{
				loDAL = new CDAL();
				loDAL.CmdType = CmdType.StoredProcedure;
				loDAL.ExecNonQuery("BDeptCOSupvSelDel_sp"
					, "'zh-tw'"
					, "'DELETE'"
					,CUtility.Quote(psKey), CUtility.Quote(psLUpBy));
			}
			catch(Exception loEx)
			{
				throw new Exception(ClassName + ".Delete:" + loEx.Message);
			}
			finally
			{
				loDAL.CloseConn();
			}
			
			return true;
		}
		#endregion

		#region Set default value
		/// <summary>
		/// Marks the object as new. COEarlier and AddedOrderNo keep their type defaults of false
		/// and 0.
		/// </summary>
		private void SetDefaultValue()
		{
			m_IsNewAdded = true;
			m_IsDeleted = false;
			
			m_DeptID = "";
			m_DeptName = "";
			m_SupvID = "";
			m_SupvName = "";
			m_Note = "";
			m_NewCode = "";
		}
		#endregion

		#region Extracting data from SqlDataReader
		/// <summary>
		/// Marks the object as persisted and trims each string column. Null strings become empty,
		/// and a missing column throws from the reader indexer.
		/// </summary>
		public void DataFromSource(IDataReader pdr)
		{
			m_IsNewAdded = false;
			m_IsDeleted = false;
			
			m_DeptID = (pdr["DeptID"] == DBNull.Value ? string.Empty : pdr["DeptID"].ToString().Trim());
			m_DeptName = (pdr["DeptName"] == DBNull.Value ? string.Empty : pdr["DeptName"].ToString().Trim());
			m_SupvID = (pdr["SupvID"] == DBNull.Value ? string.Empty : pdr["SupvID"].ToString().Trim());
			m_SupvName = (pdr["SupvName"] == DBNull.Value ? string.Empty : pdr["SupvName"].ToString().Trim());
			// A null becomes 0 before conversion, so Convert.ToBoolean gives false. A non-null
			// value is converted as read, and for a numeric column any nonzero value gives true.
			m_COEarlier = Convert.ToBoolean(pdr["COEarlier"] == DBNull.Value ? 0 : pdr["COEarlier"]);
			m_Note = (pdr["Note"] == DBNull.Value ? string.Empty : pdr["Note"].ToString().Trim());
			// Starts NewCode equal to the loaded key, so an EDIT save sends the same code unless
			// the caller changes NewCode first.
			m_NewCode = m_DeptID;
		}
		#endregion

		/// <summary>
		/// This and the next three methods call a scalar database function. Only a result of 1
		/// counts as true, and errors come through without being wrapped.
		/// </summary>
		public static bool IsChildDeptOfMpb(string psChildDeptID)
		{
			int lnResult;
			CDAL loDAL = new CDAL();
			loDAL.CmdType = CmdType.Function;
			try
			{
				lnResult = loDAL.ExecInt("dbo.DeptIsChildOfMPB_fn", CUtility.Quote(psChildDeptID));
			}
			finally
			{
				loDAL.CloseConn();
			}
			if (lnResult == 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool IsChildDeptOfBF(string psChildDeptID)
		{
			int lnResult;
			CDAL loDAL = new CDAL();
			loDAL.CmdType = CmdType.Function;
			try
			{
				lnResult = loDAL.ExecInt("dbo.DeptIsChildOfBF_fn", CUtility.Quote(psChildDeptID));
			}
			finally
			{
				loDAL.CloseConn();
			}
			if (lnResult == 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool IsChildDeptOfMpeg(string psChildDeptID)
		{
			int lnResult;
			CDAL loDAL = new CDAL();
			loDAL.CmdType = CmdType.Function;
			try
			{
				lnResult = loDAL.ExecInt("dbo.DeptIsChildOfMpeg_fn", CUtility.Quote(psChildDeptID));
			}
			finally
			{
				loDAL.CloseConn();
			}
			if (lnResult == 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool IsChildDeptOfMpegNotOther(string psChildDeptID)
		{
			int lnResult;
			CDAL loDAL = new CDAL();
			loDAL.CmdType = CmdType.Function;
			try
			{
				lnResult = loDAL.ExecInt("dbo.DeptIsChildOfMpegNotOther_fn", CUtility.Quote(psChildDeptID));
			}
			finally
			{
				loDAL.CloseConn();
			}
			if (lnResult == 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 該員工歸屬部門是否為早會檔 bDeptCOSupv. deptid 欄位內容
		/// </summary>
		/// <param name="psEmpID"></param>
		/// <returns></returns>
		public static bool IsCOEarlier(string psEmpID)
		{
			// Looks up the employee's department, then asks IsDeptCoEarlier_fn about it on the
			// FIHORGDB connection; a DBNull or false result gives false.
			string lsDeptID;
			object loResult=null;
			bool lbIsEarlier = false;
			CEmployee loEmp = new CEmployee(psEmpID);

			lsDeptID = loEmp.DeptID;

			CDAL loDAL= new CDAL(CUtility.GetAppSettings(msOrgDB));
			loDAL.CmdType = CmdType.Function;

			try
			{
				loResult = loDAL.ExecScalar("dbo.IsDeptCoEarlier_fn", CUtility.Quote(lsDeptID));
			}
			finally
			{
				loDAL.CloseConn();
			}

			if (Convert.IsDBNull(loResult))
			{
				lbIsEarlier = false;
			}
			else if (Convert.ToBoolean(loResult))
			{
				lbIsEarlier = true;
			}

			return lbIsEarlier;
		}

		/// <summary>
		/// 取得部門對應的代班主管, 沒找到則傳回null
		/// </summary>
		/// <param name="psEmpID"></param>
		/// <returns></returns>
		public static string GetCOSupvID( string psEmpID)
		{
			// Returns whatever ExecString gives for the employee's department from
			// GetDeptCoSupv_fn, starting from an empty string.
			string lsDeptID;
			string lsResult ="";

			CEmployee loEmp = new CEmployee(psEmpID);
			lsDeptID = loEmp.DeptID;

			//use fn
			CDAL loDAL= new CDAL(CUtility.GetAppSettings(msOrgDB));
			loDAL.CmdType = CmdType.Function;

			try
			{
				lsResult = loDAL.ExecString("dbo.GetDeptCoSupv_fn", CUtility.Quote(lsDeptID));
			}
			finally
			{
				loDAL.CloseConn();
			}

			return lsResult;
		}

		/// <summary>
		/// 取得部門對應的代班主管, 沒找到則傳回null
		/// </summary>
		/// <param name="psEmpID"></param>
		/// <returns></returns>
		public static string GetCOSupvID_Old( string psEmpID)
		{
			// Reads every row and searches in two passes. The first pass skips the ZHOU_BIAN row
			// and takes the first row, in table order, for which CDepartment.IsChildDept(employee
			// department, row department) is true.
			string lsDeptID, lsTmpDeptID;
			string lsSupvID = "";
			string lsSql;
			bool lbFindDept = false;
			DataTable loTable;
			
			CEmployee loEmp = new CEmployee(psEmpID);
			lsDeptID = loEmp.DeptID;

			lsSql = "select deptid,supvid from bDeptCOSupv";
			CDAL loDAL= new CDAL(CUtility.GetAppSettings(msOrgDB));
			try
			{
				loTable = loDAL.GetDataTable(lsSql);
			}
			finally
			{
				loDAL.CloseConn();
			}

			//元本列表中先找排除母部門的
			foreach(DataRow loDr in loTable.Rows)
			{
				lsTmpDeptID = loDr["deptid"].ToString();
				// The ZHOU_BIAN row is kept out of the first pass, so a matching specific row
				// always comes before it.
				if (lsTmpDeptID != "ZHOU_BIAN")
				{
					if (CDepartment.IsChildDept(lsDeptID, lsTmpDeptID))
					{
						lsSupvID = loDr["supvid"].ToString();
						lbFindDept = true;
						break;
					}
				}
			}

			//未找到則找母部門的
			if (!lbFindDept)
			{
				// Runs only when no specific row matched, and falls back to the supervisor of the
				// ZHOU_BIAN row.
				foreach(DataRow loDr in loTable.Rows)
				{
					lsTmpDeptID = loDr["deptid"].ToString();
					if(lsTmpDeptID == "ZHOU_BIAN")
					{
						lsSupvID = loDr["supvid"].ToString();
						break;
					}
				}
			}

			// Returns an empty string when neither pass finds a row.
			return lsSupvID;
		}
	}
}
