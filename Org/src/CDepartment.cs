/*
 * Maps one department row to an object and wraps the stored procedures, functions and text queries
 * that read, page, save and delete departments and walk the department hierarchy. Load and the
 * static loaders all pass each reader row through DataFromSource, which marks the object as loaded
 * rather than new. Save then chooses NEW, EDIT or DELETE from the IsNewAdded and IsDeleted flags
 * and writes the department row and its supervisor rows. It runs inside its own transaction unless
 * the caller passes a CDAL it controls. The static helpers answer hierarchy questions such as a
 * department's name, parent, level, children, ancestors and supervisor, each opening a CDAL and
 * closing it once the call returns.
 */
using System;
using System.Data;
using SecWiboDal;
namespace Org
{
    /// <summary>
    /// The properties below are plain pass-throughs to these fields with no validation, so state
    /// checks happen only in Save and in the loaders.
    /// </summary>
    [Serializable()]
	public class CDepartment
	{
		/// <summary>
		/// Prefixed to every wrapped exception message so the failing class and method can be told
		/// apart in one message string.
		/// </summary>
		public static readonly string ClassName = "CDepartment";
		/// <summary>
		/// 組織機構數據庫名稱，webconfig值
		/// </summary>
		private const string msOrgDB = "FIHORGDB";
		#region Data Members
		private string m_GUID;
		private string m_DeptCode;
		private string m_Company;
		private string m_CnName;
		private string m_EnName;
		private string m_EnAbbrName;
		private string m_AdminParentDeptGuid;
		private string m_BizParentDeptGuid;
		private string m_BizControlParentGuid;
		private int m_BUID;
		private int m_LevelID;
		private int m_FunctionID;
		private int m_RespCenterID;
		private int m_ExpenseTypeID;
		private string m_ExpenseCode;
		private int m_ArtificialPersonID;
		private string m_SystemProfitName;
		private int m_ManageProfitCenterID;
		private int m_SiteID;
		private int m_BizFormID;
		private int m_HRPresentNum;
		private int m_HROrganizingNum;
		private string m_WorkDuty;
		private System.DateTime m_ValidDate;
		private bool m_IsActive;
		private System.DateTime m_DeptCodeValidDate;
		private bool m_IsDeptCodeActive;
		private System.DateTime m_InvalidDate;
		private bool m_HasClosed;
		private string m_Version;
		private string m_Remark;
		private bool m_IsVirtual;
		private bool m_IsDashedDept;
		private string m_CreateBy;
		private System.DateTime m_CreateDate;
		private string m_LastUpdateBy;
		private System.DateTime m_LastUpdateDate;
		private int m_HRPresentSupvNum;
		private int m_HROrganizingSupvNum;
		private bool m_IsFunctionUnit;
		private int m_FuctionUnitLevel;
		private int m_SortIndex;
		/// <summary>
		/// Not read from the database: DataFromSource copies the loaded GUID into it, and Save
		/// sends it as its own column.
		/// </summary>
		private string m_NewCode;
		/// <summary>
		/// SupvID and AgentID1 are filled by DataFromSource, but Save does not send them and Copy
		/// does not assign them.
		/// </summary>
		private string m_SupvID;
		private string m_AgentID1;
		private string m_BUCode;
		/// <summary>
		/// Filled by LoadDepartmentSupervisor and walked by Save, which saves each item through the
		/// same CDAL. It stays null after SetDefaultValue, and Save skips it while it is null.
		/// </summary>
		private CDepartmentSupervisors m_DepartmentSupervisors;
		/// <summary>
		/// Together with m_IsDeleted this drives Save. It is true after construction and false
		/// after DataFromSource, and an object that is both new and deleted is skipped without any
		/// database work.
		/// </summary>
		private bool m_IsNewAdded;
		private bool m_IsDeleted;
		private int m_AddedOrderNo;
		private string m_CallerLanguage;
		#endregion

		#region Properties
		public string GUID
		{
			get { return m_GUID; }
			set { m_GUID = value; }
		}
		public string DeptCode
		{
			get { return m_DeptCode; }
			set { m_DeptCode = value; }
		}

		public string Company
		{
			get { return m_Company; }
			set { m_Company = value; }
		}

		public string CnName
		{
			get { return m_CnName; }
			set { m_CnName = value; }
		}

		public string EnName
		{
			get { return m_EnName; }
			set { m_EnName = value; }
		}

		public string EnAbbrName
		{
			get { return m_EnAbbrName; }
			set { m_EnAbbrName = value; }
		}

		public string AdminParentDeptGuid
		{
			get { return m_AdminParentDeptGuid; }
			set { m_AdminParentDeptGuid = value; }
		}

		public string BizParentDeptGuid
		{
			get { return m_BizParentDeptGuid; }
			set { m_BizParentDeptGuid = value; }
		}

		public string BizControlParentGuid
		{
			get { return m_BizControlParentGuid; }
			set { m_BizControlParentGuid = value; }
		}

		public int BUID
		{
			get { return m_BUID; }
			set { m_BUID = value; }
		}

		public int LevelID
		{
			get { return m_LevelID; }
			set { m_LevelID = value; }
		}

		public int FunctionID
		{
			get { return m_FunctionID; }
			set { m_FunctionID = value; }
		}

		public int RespCenterID
		{
			get { return m_RespCenterID; }
			set { m_RespCenterID = value; }
		}

		public int ExpenseTypeID
		{
			get { return m_ExpenseTypeID; }
			set { m_ExpenseTypeID = value; }
		}

		public string ExpenseCode
		{
			get { return m_ExpenseCode; }
			set { m_ExpenseCode = value; }
		}

		public int ArtificialPersonID
		{
			get { return m_ArtificialPersonID; }
			set { m_ArtificialPersonID = value; }
		}

		public string SystemProfitName
		{
			get { return m_SystemProfitName; }
			set { m_SystemProfitName = value; }
		}

		public int ManageProfitCenterID
		{
			get { return m_ManageProfitCenterID; }
			set { m_ManageProfitCenterID = value; }
		}

		public int SiteID
		{
			get { return m_SiteID; }
			set { m_SiteID = value; }
		}

		public int BizFormID
		{
			get { return m_BizFormID; }
			set { m_BizFormID = value; }
		}

		public int HRPresentNum
		{
			get { return m_HRPresentNum; }
			set { m_HRPresentNum = value; }
		}

		public int HROrganizingNum
		{
			get { return m_HROrganizingNum; }
			set { m_HROrganizingNum = value; }
		}

		public string WorkDuty
		{
			get { return m_WorkDuty; }
			set { m_WorkDuty = value; }
		}

		public System.DateTime ValidDate
		{
			get { return m_ValidDate; }
			set { m_ValidDate = value; }
		}

		public bool IsActive
		{
			get { return m_IsActive; }
			set { m_IsActive = value; }
		}

		public System.DateTime DeptCodeValidDate
		{
			get { return m_DeptCodeValidDate; }
			set { m_DeptCodeValidDate = value; }
		}

		public bool IsDeptCodeActive
		{
			get { return m_IsDeptCodeActive; }
			set { m_IsDeptCodeActive = value; }
		}

		public System.DateTime InvalidDate
		{
			get { return m_InvalidDate; }
			set { m_InvalidDate = value; }
		}

		public bool HasClosed
		{
			get { return m_HasClosed; }
			set { m_HasClosed = value; }
		}

		public string Version
		{
			get { return m_Version; }
			set { m_Version = value; }
		}

		public string Remark
		{
			get { return m_Remark; }
			set { m_Remark = value; }
		}

		public bool IsVirtual
		{
			get { return m_IsVirtual; }
			set { m_IsVirtual = value; }
		}

		public bool IsDashedDept
		{
			get { return m_IsDashedDept; }
			set { m_IsDashedDept = value; }
		}

		public string CreateBy
		{
			get { return m_CreateBy; }
			set { m_CreateBy = value; }
		}

		public System.DateTime CreateDate
		{
			get { return m_CreateDate; }
			set { m_CreateDate = value; }
		}

		public string LastUpdateBy
		{
			get { return m_LastUpdateBy; }
			set { m_LastUpdateBy = value; }
		}

		public System.DateTime LastUpdateDate
		{
			get { return m_LastUpdateDate; }
			set { m_LastUpdateDate = value; }
		}

		public int HRPresentSupvNum
		{
			get { return m_HRPresentSupvNum; }
			set { m_HRPresentSupvNum = value; }
		}

		public int HROrganizingSupvNum
		{
			get { return m_HROrganizingSupvNum; }
			set { m_HROrganizingSupvNum = value; }
		}

		public bool IsFunctionUnit
		{
			get { return m_IsFunctionUnit; }
			set { m_IsFunctionUnit = value; }
		}

		public int FuctionUnitLevel
		{
			get { return m_FuctionUnitLevel; }
			set { m_FuctionUnitLevel = value; }
		}

		public int SortIndex
		{
			get { return m_SortIndex; }
			set { m_SortIndex = value; }
		}

		public string NewCode
		{
			get { return m_NewCode; }
			set { m_NewCode = value; }
		}
        
		public string BUCode
		{
			get { return m_BUCode; }
			set { m_BUCode = value; }
		}

		public CDepartmentSupervisors DepartmentSupervisors
		{
			get { return m_DepartmentSupervisors; }
			set { m_DepartmentSupervisors = value; }
		}

		/// <summary>
		/// Set false by DataFromSource; a Load that finds no row leaves it true, which is how a
		/// missing key shows up after the keyed constructor.
		/// </summary>
		public bool IsNewAdded
		{
			get { return m_IsNewAdded; }
			set { m_IsNewAdded = value; }
		}

		/// <summary>
		/// Setting this on a loaded object makes the next Save delete the row and its supervisor
		/// rows; on a new object it makes Save a no-op.
		/// </summary>
		public bool IsDeleted
		{
			get { return m_IsDeleted; }
			set { m_IsDeleted = value; }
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
		public string SupvID
		{
			get
			{
				return m_SupvID;
			}
			set
			{
				m_SupvID = value;
			}
		}
		public string AgentID1
		{
			get
			{
				return m_AgentID1;
			}
			set
			{
				m_AgentID1 = value;
			}
		}


		#endregion

		#region Constructor
		public CDepartment()
		{
			// Leaves the object marked new with empty strings, so a later Save inserts it.
			SetDefaultValue();
		}

		public CDepartment(string psKey)
		{
			// Defaults come first so that, if Load finds no row, the object is still a usable new
			// department with empty strings rather than nulls.
			SetDefaultValue();
			// The bool from Load is discarded, so a caller detects a missing key only through
			// IsNewAdded still being true or GUID still being empty.
			Load(psKey);
		}
		#endregion

		#region Method
		/// <summary>
		/// Get the instance copyed from this instancep.The reference to 
		/// the DepartmentSupervisors wouldn't be copyed
		/// </summary>
	    /// <returns>a instance copyed from this instance</returns>
		public CDepartment Copy()
		{
			// The default constructor marks the copy as new; the IsNewAdded assignment further
			// down overwrites that flag, so a copy of a loaded department still saves as EDIT.
			CDepartment oCDepartment = new CDepartment();

			// SupvID, AgentID1 and CallerLanguage are not assigned anywhere in this copy, so the
			// new object holds null for them.
			oCDepartment.GUID = m_GUID;
			oCDepartment.DeptCode = m_DeptCode;
			oCDepartment.Company = m_Company;
			oCDepartment.CnName = m_CnName;
			oCDepartment.EnName = m_EnName;
			oCDepartment.EnAbbrName = m_EnAbbrName;
			oCDepartment.AdminParentDeptGuid = m_AdminParentDeptGuid;
			oCDepartment.BizParentDeptGuid = m_BizParentDeptGuid;
			oCDepartment.BizControlParentGuid = m_BizControlParentGuid;
			oCDepartment.BUID = m_BUID;
			oCDepartment.LevelID = m_LevelID;
			oCDepartment.FunctionID = m_FunctionID;
			oCDepartment.RespCenterID = m_RespCenterID;
			oCDepartment.ExpenseTypeID = m_ExpenseTypeID;
			oCDepartment.ExpenseCode = m_ExpenseCode;
			oCDepartment.ArtificialPersonID = m_ArtificialPersonID;
			oCDepartment.SystemProfitName = m_SystemProfitName;
			oCDepartment.ManageProfitCenterID = m_ManageProfitCenterID;
			oCDepartment.SiteID = m_SiteID;
			oCDepartment.BizFormID = m_BizFormID;
			oCDepartment.HRPresentNum = m_HRPresentNum;
			oCDepartment.HROrganizingNum = m_HROrganizingNum;
			oCDepartment.WorkDuty = m_WorkDuty;
			oCDepartment.ValidDate = m_ValidDate;
			oCDepartment.IsActive = m_IsActive;
			oCDepartment.DeptCodeValidDate = m_DeptCodeValidDate;
			oCDepartment.IsDeptCodeActive = m_IsDeptCodeActive;
			oCDepartment.InvalidDate = m_InvalidDate;
			oCDepartment.HasClosed = m_HasClosed;
			oCDepartment.Version = m_Version;
			oCDepartment.Remark = m_Remark;
			oCDepartment.IsVirtual = m_IsVirtual;
			oCDepartment.IsDashedDept = m_IsDashedDept;
			oCDepartment.CreateBy = m_CreateBy;
			oCDepartment.CreateDate = m_CreateDate;
			oCDepartment.LastUpdateBy = m_LastUpdateBy;
			oCDepartment.LastUpdateDate = m_LastUpdateDate;
			oCDepartment.HRPresentSupvNum = m_HRPresentSupvNum;
			oCDepartment.HROrganizingSupvNum = m_HROrganizingSupvNum;
			oCDepartment.IsFunctionUnit = m_IsFunctionUnit;
			oCDepartment.FuctionUnitLevel = m_FuctionUnitLevel;
			oCDepartment.SortIndex = m_SortIndex;
			oCDepartment.NewCode = m_NewCode;
            oCDepartment.BUCode = m_BUCode;
			// Assigns the same collection object, so supervisor changes made through the copy show
			// up in this instance too, and saving both objects writes the supervisors twice.
			oCDepartment.DepartmentSupervisors = m_DepartmentSupervisors;

			oCDepartment.IsNewAdded = m_IsNewAdded;
			oCDepartment.IsDeleted = m_IsDeleted;
			oCDepartment.AddedOrderNo = m_AddedOrderNo;
			return oCDepartment;
		}

		/// <summary>
		/// Find out whether the department exists.
		/// </summary>
		/// <param name="psDeptCode">Department code for query.</param>
		/// <returns>
		/// True: the department exists, else False.
		/// </returns>
		public static bool Exists(string psDeptCode)
		{
			// Stays false unless the procedure reports existence. An exception never reaches the
			// return because the catch always rethrows.
			bool isExist = false;
			CDAL oCDAL = null;
			try
			{
				oCDAL = new CDAL();
				oCDAL.CmdType = CmdType.StoredProcedure;
				// The language and action arguments are already single-quoted literals, and the
				// department code goes through CUtility.Quote to match them.
				isExist = 
                    oCDAL.ExecBoolean("DepartmentSelDel_sp",
                        "'zh-tw'",
                        "'EXISTS'",
                        CUtility.Quote(psDeptCode));
			}
			catch (Exception e)
			{
                // Only the message text is carried forward, so the original exception type and
                // stack do not travel with the new exception.
                throw new Exception(ClassName 
                    + ".Exists:Error occurred.-->" + e.Message);
			}
			finally
			{
				// Runs whether the call succeeds or throws, so the connection is released on both
				// paths.
				oCDAL.CloseConn();
			}
			return isExist;
		}

        /// <summary>
		/// Remark:
		/// 根據提供的Key值載入一個部門資料
		/// </summary>
		/// <param name="psDeptCode">配置項編碼</param>
		/// <returns></returns>
		public bool Load(string psDeptCode)
		{
			IDataReader dr = null;
			CDAL oCDAL = null;
			bool rtn = false;
			try
			{
				oCDAL = new CDAL();
				oCDAL.CmdType = CmdType.StoredProcedure;
                // 'ONE' asks the shared department procedure for one department by code; the same
                // procedure also serves EXISTS, PAGE, ALL, DEPT_TREE and DELETE elsewhere in this
                // class.
                dr = oCDAL.ExecReader("DepartmentSelDel_sp",
                    "'zh-tw'",
                    "'ONE'",
                    CUtility.Quote(psDeptCode));
				// Only the first row is read; any further rows the procedure returns are ignored.
				if (dr.Read())
				{
					this.DataFromSource(dr);
					rtn = true;
				}
				else
				{
					// With no row the fields are untouched, so the object keeps whatever it held
					// before, including its IsNewAdded flag.
					rtn = false;
				}
			}
			catch(Exception e)
			{
                throw new Exception(ClassName 
                    + ".Load:Error occurred.-->" + e.Message);
			}
			finally
			{
				// The reader is still null if ExecReader threw, hence this check; the reader is
				// closed and disposed before the connection is closed.
				if (dr != null)
				{
					if (!dr.IsClosed) dr.Close();
					dr.Dispose();
				}
				oCDAL.CloseConn();
			}
			return rtn;
		}

		#region Page Method
		/// <summary>
		/// Remark:
		/// Load the Given Page of the Department.
		/// </summary>
		/// <param name="pnPageIndex">The Index of the page</param>
		/// <param name="pnPageSize">The Size of the Page</param>
        /// <returns>the object of CDepartments</returns>
		public static CDepartments LoadPage(int pnPageIndex, int pnPageSize)
		{
			CDepartment oCDepartment;
			CDepartments coCDepartments = null;
			IDataReader dr = null;
			CDAL oCDAL = null;
			try
			{				
                coCDepartments = new CDepartments();
                oCDAL = new CDAL();
				oCDAL.CmdType = CmdType.StoredProcedure;
                // Page index and size go through as plain integers; how pages are numbered and
                // sliced is decided by the PAGE branch of the procedure.
                dr = oCDAL.ExecReader("DepartmentSelDel_sp",
                    "'zh-tw'",
                    "'PAGE'",
                    pnPageIndex,
                    pnPageSize);
				// Each row becomes a fresh object marked as loaded. A page with no rows returns an
				// empty collection, not null.
				while (dr.Read())
				{
					oCDepartment = new CDepartment();
					oCDepartment.DataFromSource(dr);
					coCDepartments.Add(oCDepartment);
                    oCDepartment = null;
				}
			}
			catch(Exception e)
			{
				throw new Exception(ClassName 
                    + ".LoadPage:" + e.Message);
			}
			finally
			{
				if (dr != null)
				{
					if (!dr.IsClosed) dr.Close();
					dr.Dispose();
				}
				oCDAL.CloseConn();
			}
			return coCDepartments;	
		}
		#endregion

		/// <summary>
		/// Remark:
		/// Load the Departments by Sql.
		/// </summary>
		/// <param name="psSql">The sql statement</param>
		/// <returns></returns>
		public static CDepartments LoadBySql(string psSql)
		{
			CDepartment oCDepartment;
			CDepartments coCDepartments = null;
			IDataReader dr = null;
			CDAL oCDAL = null;
			try
			{
				coCDepartments = new CDepartments();
				oCDAL = new CDAL();
				// Text mode runs psSql exactly as given. The query must select every column
				// DataFromSource reads, or loading the first row fails and the error is rethrown
				// with the LoadBySql prefix.
				oCDAL.CmdType = CmdType.Text;
				dr = oCDAL.ExecReader(psSql);
				while (dr.Read())
				{
					oCDepartment = new CDepartment();
					oCDepartment.DataFromSource(dr);
					coCDepartments.Add(oCDepartment);
                    oCDepartment = null;
				}
			}
			catch(Exception e)
			{
				throw new Exception(ClassName + ".LoadBySql:" + e.Message);
			}
			finally
			{
				if (dr != null)
				{
					if (!dr.IsClosed) dr.Close();
					dr.Dispose();
				}
				oCDAL.CloseConn();
			}
			return coCDepartments;	
		}

		/// <summary>
		/// Remark:
		/// 載入所有部門
		/// </summary>
		/// <returns></returns>
		public static CDepartments LoadAll()
		{
			CDepartment oCDepartment;
			CDepartments coCDepartments = null;
			IDataReader dr = null;
			CDAL oCDAL = null;
			try
			{				
				coCDepartments = new CDepartments();
				oCDAL = new CDAL();
				oCDAL.CmdType = CmdType.StoredProcedure;
				// 'ALL' takes no key, and the collection keeps the row order the procedure
				// returns.
				dr = oCDAL.ExecReader("DepartmentSelDel_sp",
                    "'zh-tw'",
                    "'ALL'");
				while (dr.Read())
				{
					oCDepartment = new CDepartment();
					oCDepartment.DataFromSource(dr);
					coCDepartments.Add(oCDepartment);
                    oCDepartment = null;
				}
			}
			catch(Exception e)
			{
				throw new Exception(ClassName + ".LoadAll:" + e.Message);
			}
			finally
			{
				if (dr != null)
				{
					if (!dr.IsClosed) dr.Close();
					dr.Dispose();
				}
				oCDAL.CloseConn();
			}
			return coCDepartments;				
		}
        
		/// <summary>
		/// Remark:
		/// 载入此部门的主管信息，set m_DepartmentSupervisors
		/// </summary>
		/// <returns></returns>
		public bool LoadDepartmentSupervisor(string GUID)
		{
			// The GUID parameter hides the GUID property inside this method, so the supervisors
			// loaded are those of the passed key, not necessarily of this object.
			CDepartmentSupervisor oCDepartmentSupervisor;
			CDepartmentSupervisors coCDepartSupervs = null;
			IDataReader dr = null;
			CDAL oCDAL = null;
			// The CDAL is created before the try, so a failure while constructing it escapes
			// without the class-name prefix and without reaching the finally.
			oCDAL = new CDAL();
			oCDAL.CmdType = CmdType.StoredProcedure;
			try
			{				
				coCDepartSupervs = new CDepartmentSupervisors();
				dr = oCDAL.ExecReader("DepartmentSupervisorSelDel_sp",
                    "'zh-tw'",
                    "'DETAIL'",
                    CUtility.Quote(GUID));
				while (dr.Read())
				{
					oCDepartmentSupervisor = new CDepartmentSupervisor();
					oCDepartmentSupervisor.DataFromSource(dr);
					coCDepartSupervs.Add(oCDepartmentSupervisor);
                    oCDepartmentSupervisor = null;
				}

				// The field is replaced only after every row has been read. If reading fails, the
				// previous collection stays in place.
				m_DepartmentSupervisors = coCDepartSupervs;
			}
			catch(Exception e)
			{
				throw new Exception(ClassName + ".LoadDetail:" + e.Message);
			}
			finally
			{
				if (dr != null)
				{
					if (!dr.IsClosed) dr.Close();
					dr.Dispose();
				}
				oCDAL.CloseConn();
			}
			// Returns true on every path that does not throw, so the result carries nothing beyond
			// success.
			return true;				
		}

		/// <summary>
		/// Load the department tree.
		/// </summary>
		/// <returns></returns>
		public static DataSet LoadDepartmentTree()
		{
			CDAL oCDAL = null;
			DataSet ds = null;
			try
			{
				oCDAL = new CDAL();
				oCDAL.CmdType = CmdType.StoredProcedure;
				// Returns the whole DEPT_TREE result as a DataSet. The connection is closed before
				// return, so the caller works only with the data that was filled.
				ds = oCDAL.GetDataSet("DepartmentSelDel_sp",
                    "'zh-tw'",
                    "'DEPT_TREE'");
			}
			catch(Exception e)
			{
				throw new Exception(ClassName + ".LoadDepartmentTree:" + e.Message);
			}
			finally
			{
				oCDAL.CloseConn();
			}
			return ds;
		}


		/// <summary>
		/// Remark:
		/// Save the department.
		/// </summary>
		/// <param name="poDAL">Database Access Layer</param>
		/// <returns>
		/// True: Save successfully.
		/// False: Save failed.
		/// </returns>
		public bool Save(CDAL poDAL)
		{
			// Ends up as NEW, EDIT or DELETE. NEW and EDIT are passed as they are to
			// DepartmentNewEdt_sp, while the DELETE branch sends its own quoted literal.
			string strProc = "";

			CDAL oCDAL;

			//check down data status with property mIsNewAdded and mIsDeleted
			if (IsNewAdded == true)
			{
				// Decision table: new and deleted returns true with no database work, new alone
				// gives NEW, loaded and deleted gives DELETE, and loaded alone gives EDIT. For
				// example, an object from Load whose IsDeleted was then set true takes the DELETE
				// branch.
				if (IsDeleted == true)
				{
					//the record added to database and deleted by user, do not anything
					return true;
				}
				strProc = "NEW";
			}
			else 
			{
				if (IsDeleted == true)
				{
					strProc = "DELETE";
				}
				else
				{
					strProc = "EDIT";
				}
			}
			
			if (strProc != "NEW")
			{
				// EDIT and DELETE identify the row by GUID, so an empty key is rejected before any
				// connection opens. NEW may carry an empty GUID.
				if (m_GUID.Length == 0)
				{
					throw new Exception(ClassName + ".Save:GUID can not be empty.");
				}
			}
			//Database access start
			if (poDAL == null)
			{
				// Without a caller's CDAL, this method owns the connection and the transaction and
				// must commit or roll back and close them itself. With a caller's CDAL, the caller
				// owns all three and nothing here commits.
				oCDAL = new CDAL();
				oCDAL.BeginTrans();
			}
			else
			{
				oCDAL = poDAL;
			}

			try
			{
				if (strProc == "DELETE")
				{
					//Department
					oCDAL.CmdType = CmdType.StoredProcedure;
					// The department row is deleted first, then its supervisor rows by the same
					// GUID, both on the same CDAL and therefore in the same transaction.
					oCDAL.ExecNonQuery("DepartmentSelDel_sp",
                        "'zh-tw'",
                        "'DELETE'",
						CUtility.Quote(m_GUID));
					//Department Supervisor
					oCDAL.ExecNonQuery("DepartmentSupervisorSelDel_sp",
                        "'zh-tw'",
                        "'DELETEITEMS'",
						CUtility.Quote(m_GUID));
				}
				else
				{
					//Insert or update Department row
					oCDAL.CmdType = CmdType.StoredProcedure;
					// Arguments follow the procedure's parameter order, so adding or moving a
					// column means changing this list and the procedure together. Text columns get
					// an N prefix so they go as Unicode literals, strings and dates are formatted
					// by CUtility.ToSQL, and bools become integers through CUtility.BoolToInt.
					oCDAL.ExecNonQuery("DepartmentNewEdt_sp",
						"'zh-tw'",
						strProc,
						CUtility.ToSQL(m_GUID, "STRING"),
						"N"+CUtility.ToSQL(m_DeptCode, "STRING"),
						"N"+CUtility.ToSQL(m_Company, "STRING"),
						"N"+CUtility.ToSQL(m_CnName, "STRING"),
						"N"+CUtility.ToSQL(m_EnName, "STRING"),
						"N"+CUtility.ToSQL(m_EnAbbrName, "STRING"),
						CUtility.ToSQL(m_AdminParentDeptGuid, "STRING"),
						CUtility.ToSQL(m_BizParentDeptGuid, "STRING"),
						CUtility.ToSQL(m_BizControlParentGuid, "STRING"),
						m_BUID,
						m_LevelID,
						m_FunctionID,
						m_RespCenterID,
						m_ExpenseTypeID,
						"N"+CUtility.ToSQL(m_ExpenseCode, "STRING"),
						m_ArtificialPersonID,
						"N"+CUtility.ToSQL(m_SystemProfitName, "STRING"),
						m_ManageProfitCenterID,
						m_SiteID,
						m_BizFormID,
						m_HRPresentNum,
						m_HROrganizingNum,
						"N"+CUtility.ToSQL(m_WorkDuty, "STRING"),
						CUtility.ToSQL(m_ValidDate, "DATE"),
						CUtility.BoolToInt(m_IsActive),
						CUtility.ToSQL(m_DeptCodeValidDate, "DATE"),
						CUtility.BoolToInt(m_IsDeptCodeActive),
						CUtility.ToSQL(m_InvalidDate, "DATE"),
						CUtility.BoolToInt(m_HasClosed),
						"N"+CUtility.ToSQL(m_Version, "STRING"),
						"N"+CUtility.ToSQL(m_Remark, "STRING"),
						CUtility.BoolToInt(m_IsVirtual),
						CUtility.BoolToInt(m_IsDashedDept),
						"N"+CUtility.ToSQL(m_CreateBy, "STRING"),
						CUtility.ToSQL(m_CreateDate, "DATE"),
						"N"+CUtility.ToSQL(m_LastUpdateBy, "STRING"),
						CUtility.ToSQL(m_LastUpdateDate, "DATE"),
						m_HRPresentSupvNum,
						m_HROrganizingSupvNum,
						CUtility.BoolToInt(m_IsFunctionUnit),
						m_FuctionUnitLevel,
						m_SortIndex,
						CUtility.ToSQL(m_NewCode, "STRING"),
						CUtility.ToSQL(m_BUCode, "STRING"));
				}
				// Supervisors are saved on every path, including after a DELETE. They use the same
				// CDAL, so they share the department's transaction.
				if (m_DepartmentSupervisors != null)
				{
					foreach(CDepartmentSupervisor lsv in DepartmentSupervisors)
					{
						lsv.Save(oCDAL); 
					}
				}
				// Commit happens only after the department row and every supervisor save succeed.
				// A caller-supplied CDAL is left open and uncommitted.
				if (poDAL == null)
				{
					oCDAL.CommitTrans();
					oCDAL.CloseConn();
				}
				return true;
			}
			catch (Exception e)
			{
				// Rolls back only when this method began the transaction. With poDAL, the caller
				// must roll back after catching the rethrown exception.
				if (poDAL == null)
				{
					oCDAL.RollbackTrans();		
					oCDAL.CloseConn();
				}
				throw new Exception(ClassName + ".Save:" + e.Message);
			}
		}

        /// <summary>
        /// Remark:
        /// Delete Department
        /// </summary>
        /// <returns>
        /// True: Delete successfully.
        /// False: Delete failed.
        /// </returns>
		public static bool Delete(string psLUpBy, string psGUID)
		{
			// Only an empty string is rejected here, and the check runs before any connection is
			// opened.
			if (psGUID.Length == 0) 
                throw new Exception(ClassName 
                    + ".Delete:GUID can not be empty.");
			CDAL oCDAL = null;
			try
			{
				oCDAL = new CDAL();
				// Sends the key and the last-update user to the DELETE branch. Unlike the DELETE
				// path in Save, no supervisor call is made here, and no transaction is started.
				oCDAL.CmdType = CmdType.StoredProcedure;
                //delete the department.
				oCDAL.ExecNonQuery("DepartmentSelDel_sp",
                    "'zh-tw'",
                    "'DELETE'",
                    CUtility.Quote(psGUID),
                    CUtility.Quote(psLUpBy));
			}
			catch(Exception e)
			{
				throw new Exception(ClassName + ".Delete:" + e.Message);
			}
			finally
			{
				oCDAL.CloseConn();
			}
			return true;
		}

		/// <summary>
		/// Remark:
		/// Get the department name.
		/// </summary>
		/// <param name="psDeptID">部門編號</param>
		/// <returns></returns>
		public static string GetDeptName(string psDeptID, params string[] psLang)
		{
			string rtn = "";
			// Returns CnName from NewDepartment_vw for the given code. EscapeSql doubles quotes,
			// so a code like A'B stays one literal. There is no catch, so query errors propagate
			// unwrapped after the connection is closed.
			string sql = "select CnName from NewDepartment_vw where DeptCode = '"+EscapeSql(psDeptID)+"'";

			CDAL oCDAL = new CDAL();
			try
			{
				oCDAL.CmdType = CmdType.Text;
				rtn = oCDAL.ExecString(sql);
			}
			finally
			{
				oCDAL.CloseConn();
			}
			return rtn;
		}

		/// <summary>
		/// Remark:
		/// 根据PsDeptLevelID取得DeptLevelCode。
		/// </summary>
		/// <returns></returns>
		public static string GetLevelCode(int psLevelID)
		{
			string strRetLevelCode = "";

			// The integer is concatenated directly and needs no quoting; for level 3 the query
			// ends with LevelID = 3.
			string strSql = "select LevelCode from DeptLevel where LevelID = " + psLevelID;
			CDAL oCDAL = new CDAL();
			try
			{
				oCDAL.CmdType = CmdType.Text;
				strRetLevelCode = oCDAL.ExecString(strSql);
			}
			catch(Exception e)
			{
				throw new Exception(ClassName 
                    + ".GetDeptCode:Error occurred.-->" + e.Message);
			}
			finally
			{
				oCDAL.CloseConn();
			}
			return strRetLevelCode;
		}

		/// <summary>
		/// Remark:
		/// 判斷給出的部門是否有具體部門(BEmployee)及下級部門。
		/// <summary>
		/// <param name="pKey"></param>
		/// <returns>DEPT:有下級部門；EMP:有BEmployee；空字串:都沒有</returns>
		public static string HasDeptEmp(string pKey)
		{
			string strSql;
			System.Object result = null;
			string rtn = "";

			CDAL oCDAL = new CDAL();
			try
			{
				// Child departments are checked first, so a department that has both children and
				// employees reports DEPT. The employee view is queried only when the first count
				// is zero, on the same open CDAL.
				strSql = "select count(*) from department where parentid='"
					+ EscapeSql(pKey) + "'";
				oCDAL.CmdType = CmdType.Text;
				result = oCDAL.ExecScalar(strSql);
				// A null scalar and a count of zero both fall through to the next check.
				if (result != null
					&& Convert.ToInt32(result) > 0)
				{
					rtn = "DEPT";
				}
				else
				{
					strSql = "select count(*) from bemployee_vw where deptid='"
						+ EscapeSql(pKey) + "'";
					result = oCDAL.ExecScalar(strSql);
					if (result != null
						&& Convert.ToInt32(result) > 0)
					{
						rtn = "EMP";
					}

				}
			}
			catch(Exception e)
			{
				throw new Exception(ClassName + ".HasDeptEmp:Error occurred.-->" 
					+ e.Message);
			}
			finally
			{
				oCDAL.CloseConn();
			}

			// An empty string means neither child departments nor employees were found.
			return rtn;

		}

    
		
		/// <summary>
		/// Remark:
		/// 判斷傳入的部門是否到指定組織層次的部門，
		/// 這個層次編號在數據庫的DeptLevelID欄位。
		/// </summary>
		/// <param name="psDeptID"></param>
		/// <param name="pnDeptLevel"></param>
		/// <returns>true: hit the level,or false:not hit</returns>
        public static bool HasDeptLevel(string psDeptID, int pnDeptLevel)
        {
            string sDeptString;
            string sLevel;
            int nPos;
            bool bHit = false;
            CDAL oCDAL = new CDAL();
            try
            {
                oCDAL.CmdType = CmdType.StoredProcedure;
                // The parsing below expects this procedure to return the department's chain as
                // comma-separated level:department pairs.
                sDeptString = oCDAL.ExecString("GetDeptStringByDept_sp",
                    "'zh-tw'",
                    CUtility.Quote(psDeptID));

                // The connection is closed as soon as the string is read, because the parsing
                // needs no database. The finally closes it again.
                oCDAL.CloseConn();
                // An empty chain means the department was not found. The exception raised here
                // passes through the bare catch, which rethrows it unchanged.
                if (sDeptString == "")
                {
                    throw new Exception("HasDeptLevel: Not found the department:"
                        + psDeptID + ".");
                }

                sLevel = pnDeptLevel.ToString() + ":";

                // Prefixing a comma lets the first pair match and stops level 3 from matching
                // inside 13:. Trace with level 3 and chain 1:A,2:B,3:C,4:NODEPT, : the search
                // finds ,3: at index 8 of the prefixed string, which is also where 3: starts in
                // the unprefixed chain, so nPos indexes the original string.
                nPos = ("," + sDeptString).IndexOf("," + sLevel);
                if (nPos >= 0)
                {
                    // Continuing the trace, the text after 3: is C,4:NODEPT, and its first comma
                    // at index 1 yields department C, which is a hit.
                    string strTemp = sDeptString.Substring(nPos + sLevel.Length);
                    nPos = strTemp.IndexOf(",");
                    // A final pair with no trailing comma (IndexOf gives -1) or an empty value
                    // (comma at index 0) counts as no hit.
                    if (nPos > 0)
                    {
                        string sLevelDept = strTemp.Substring(0, nPos);
                        // NODEPT marks a level present in the chain but without a department, so
                        // it counts as a miss.
                        if (sLevelDept != "NODEPT")
                        {
                            bHit = true;
                        }
                        else
                        {
                            bHit = false;
                        }
                    }
                    else
                    {
                        bHit = false;
                    }
                }
                else
                {
                    bHit = false;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                oCDAL.CloseConn();
            }

            return bHit;
        }
		
		/// <summary>
		/// Remark:
		/// 載入部門列，從最高層開始，以逗號分割
		/// </summary>
		/// <param name="psDeptID"></param>
		/// <returns></returns>
        public static string GetDeptNameString(string psDeptID)
        {
            string rtn = "";
            // EnName is aliased as DeptName, the column read after the query.
            string strSql = "select EnName DeptName from NewDepartment_vw "
                +" where deptCode ='" + EscapeSql(psDeptID) + "'";
            DataView dv;
            CDAL oCDAL = new CDAL();
            DataSet ds = new DataSet();
            try
            {
                // The result is read only after the connection closes, so only the returned data
                // is used.
                ds = oCDAL.GetDataSet(strSql);
            }
            finally
            {
                oCDAL.CloseConn();
            }
            dv = ds.Tables[0].DefaultView;
            if (dv.Count > 0)
            {
                rtn = dv[0]["DeptName"].ToString();
            }

            // An empty name and a missing row both raise, so callers never receive an empty string
            // from this method.
            if (rtn == "")
            {
                throw new Exception("GetDeptString: Not found the department:"
                    + psDeptID + ".");
            }
            return rtn;
        }
 
		/// <summary>
		/// getDeptSupervisor: 根據部門編號得到部門主管工號
		/// </summary>
		/// <param name="deptID"></param>
		/// <returns>EmpID</returns>
        public static string getDeptSupervisor(string deptID)
        {
            string rtn = "";

            CDAL oCDAL = new CDAL();
            DataTable dt = null;
            try
            {
                // The distinct still returns several rows when a department has several
                // supervisors; only the first row's EmpNo is returned.
                dt = oCDAL.GetDataTable("select distinct a.EmpNo,a.EmpName " 
                    + " from departSupervisor_vw a where  a.deptID='"+EscapeSql(deptID)+"'"
                    );
                // With no rows, indexing row 0 throws, and the empty catch turns that, like any
                // query failure, into an empty string.
                rtn = dt.DefaultView[0]["EmpNo"].ToString();
            }
            catch (Exception)
            {
            }
            finally
            {
                //Close the connection.
                oCDAL.CloseConn();
            }
            return rtn;
        }
        /// <summary>
        /// 判断儿子是儿子部门是否是父亲部门的子孙部门
        /// </summary>
        /// <param name="psChildDeptID">儿子部门编号</param>
        /// <param name="psParentDeptID">父亲部门编号</param>
        /// <returns></returns>
        public static bool IsChildDept(string psChildDeptID, string psParentDeptID)
        {
            int intResult;
            // This is the only method that takes its connection from the msOrgDB setting. The
            // scalar function receives both codes quoted.
            CDAL oCDAL = new CDAL(CUtility.GetAppSettings(msOrgDB));
            oCDAL.CmdType = CmdType.Function;
            intResult = oCDAL.ExecInt("dbo.IsChildDept_fn",
                CUtility.Quote(psChildDeptID), CUtility.Quote(psParentDeptID));
            oCDAL.CloseConn();
            // Only a result of exactly 1 counts as true; any other value returns false.
            if (intResult == 1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取该部门的父亲部门
        /// </summary>
        /// <param name="strDeptID">部门编号</param>
        /// <returns></returns>
        public static string GetParentDept(string strDeptID)
        {
            string strRetDeptCode = "";
            // The inner select finds the department's AdminParentDeptGuid and the outer select
            // returns that parent's DeptCode, so only the administrative parent link is followed,
            // not the business ones.
            string strSQL = "select DeptCode from Department where GUID=(select AdminParentDeptGuid from Department where DeptCode='" + EscapeSql(strDeptID) + "')";
            CDAL oCDAL = new CDAL();
            oCDAL.CmdType = CmdType.Text;
            strRetDeptCode = oCDAL.ExecString(strSQL);
            oCDAL.CloseConn();
            return strRetDeptCode;
        }

        /// <summary>
        /// 判斷A用戶是否為B用戶的同級或下級
        /// </summary>
        /// <param name="strUserA">A用戶</param>
        /// <param name="strUserB">B用戶</param>
        /// <returns></returns>
        public static bool UserAInUserBParentDept(string strUserA, string strUserB)
        {
            string deptA = CEmployee.GetDeptID(strUserA);
            string deptB = CEmployee.GetDeptID(strUserB);
            // B's parent is found through the administrative link used by GetParentDept.
            string deptBP = GetParentDept(deptB);
            // True when A's department falls under B's parent department or under B's own
            // department. For example, A in a sibling department of B's passes the first test,
            // because a sibling is a child of B's parent.
            if (IsChildDept(deptA, deptBP) || IsChildDept(deptA, deptB))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Remark:
        /// 得到自身与所有的子部门的集合，以逗号分割，不含两端逗号
        /// </summary>
        /// <param name="deptID">部门编号</param>
        /// <returns></returns>
        public static string GetSelfAllChildDeptID(string deptID)
        {
            string retDepts = "";
            CDAL oCDAL = new CDAL();
            try
            {
                oCDAL.CmdType = CmdType.Function;
                // The whole list is built by the database function; this method only formats the
                // code through CUtility.ToSQL and returns the text unchanged.
                retDepts = oCDAL.ExecString("GetSelfAllChildDeptID_fn",
                    CUtility.ToSQL(deptID, "STRING"));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                oCDAL.CloseConn();
            }
            return retDepts;
        }

        /// <summary>
        /// Remark:
        /// 得到自身与所有的祖先部门的集合，以逗号分割，不含两端逗号
        /// </summary>
        /// <param name="deptID">部门编号</param>
        /// <returns></returns>
        public static string GetAllParentDept(string deptID)
        {
            string retDepts = "";
            CDAL oCDAL = new CDAL();
            try
            {
                oCDAL.CmdType = CmdType.Function;
                // Differs from GetAllParentDeptCode only in the database function it calls; both
                // pass the argument through CUtility.ToSQL and return the text as is.
                retDepts = oCDAL.ExecString("GetDeptStringByDept_fn",
                    CUtility.ToSQL(deptID, "STRING"));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                oCDAL.CloseConn();
            }
            return retDepts;
        }
        /// <summary>
        /// Remark:
        /// 得到自身与所有的祖先部门的集合，以逗号分割，不含两端逗号
        /// </summary>
        /// <param name="deptID">部门编号</param>
        /// <returns></returns>
        public static string GetAllParentDeptCode(string deptID)
        {
            string retDepts = "";
            CDAL oCDAL = new CDAL();
            try
            {
                oCDAL.CmdType = CmdType.Function;
                retDepts = oCDAL.ExecString("GetDeptStringByDeptCode_fn",
                    CUtility.ToSQL(deptID, "STRING"));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                oCDAL.CloseConn();
            }
            return retDepts;
        }
        /// <summary>
        /// Remark:
        /// 取得其下屬所有部門
        /// </summary>
        /// <param name="deptID">部門編號</param>
        /// <returns></returns>
        public static string GetselfAllChildDept(string deptID)
        {
            string retDepts = "";
            CDAL oCDAL = new CDAL();
            try
            {
                oCDAL.CmdType = CmdType.Function;
                // Calls the same function with the same argument as GetSelfAllChildDeptID, so both
                // methods return identical strings.
                retDepts = oCDAL.ExecString("GetSelfAllChildDeptID_fn",
                    CUtility.ToSQL(deptID, "STRING"));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                oCDAL.CloseConn();
            }
            return retDepts;
        }

		#endregion
		
		#region private Method
		/// <summary>
		/// Escape single quotes for use inside a SQL string literal.
		/// </summary>
		private static string EscapeSql(string psValue)
		{
			// O'Neil becomes O''Neil, which the database reads back as O'Neil inside quotes. Null
			// stays null, and C# concatenation then treats it as empty, giving the literal ''.
			return psValue == null ? null : psValue.Replace("'", "''");
		}

		/// <summary>
		/// Offset the members' information to default values.
		/// </summary>
		private void SetDefaultValue()
		{
			// New objects start as new and not deleted, so Save inserts them.
			m_IsNewAdded = true;
			m_IsDeleted = false;
			// Empty strings keep Save's m_GUID.Length check from meeting null. Ints, dates and
			// bools keep their CLR defaults of 0, DateTime.MinValue and false. The supervisor
			// collection, SupvID, AgentID1 and CallerLanguage stay null.
			m_GUID = "";
			m_DeptCode = "";
			m_Company = "";
			m_CnName = "";
			m_EnName = "";
			m_EnAbbrName = "";
			m_AdminParentDeptGuid = "";
			m_BizParentDeptGuid = "";
			m_BizControlParentGuid = "";
			m_ExpenseCode = "";
			m_SystemProfitName = "";
			m_WorkDuty = "";
			m_Version = "";
			m_Remark = "";
			m_CreateBy = ""; ;
			m_LastUpdateBy = "";
			m_NewCode = "";
            m_BUCode = "";
		}

        /// <summary>
		/// Database layer with contents of data reader.
		/// </summary>
		/// <param name="pdr"></param>
		public void DataFromSource(IDataReader pdr)
		{
			//status
			m_IsNewAdded = false;
			// With IsNewAdded cleared just before, a loaded row counts as existing, so Save uses
			// EDIT, or DELETE once IsDeleted is set.
			m_IsDeleted = false;
			
			//data members
			m_GUID = pdr["GUID"] == DBNull.Value ? string.Empty : pdr["GUID"].ToString().Trim();
			// Every column is read by name, so each procedure or query feeding this method must
			// return all of them. DBNull strings become empty and every string is trimmed,
			// removing leading and trailing spaces.
			m_DeptCode = pdr["DeptCode"] == DBNull.Value ? string.Empty : pdr["DeptCode"].ToString().Trim();
			m_Company = pdr["Company"] == DBNull.Value ? string.Empty : pdr["Company"].ToString().Trim();
			m_CnName = pdr["CnName"] == DBNull.Value ? string.Empty : pdr["CnName"].ToString().Trim();
			m_EnName = pdr["EnName"] == DBNull.Value ? string.Empty : pdr["EnName"].ToString().Trim();
			m_EnAbbrName = pdr["EnAbbrName"] == DBNull.Value ? string.Empty : pdr["EnAbbrName"].ToString().Trim();
			m_AdminParentDeptGuid = pdr["AdminParentDeptGuid"] == DBNull.Value ? string.Empty : pdr["AdminParentDeptGuid"].ToString().Trim();
			m_BizParentDeptGuid = pdr["BizParentDeptGuid"] == DBNull.Value ? string.Empty : pdr["BizParentDeptGuid"].ToString().Trim();
			m_BizControlParentGuid = pdr["BizControlParentGuid"] == DBNull.Value ? string.Empty : pdr["BizControlParentGuid"].ToString().Trim();
			// DBNull numbers are replaced by 0 before Convert.ToInt32, so a missing value and a
			// real zero look the same.
			m_BUID = Convert.ToInt32(pdr["BUID"] == DBNull.Value ? 0 : pdr["BUID"]);
			m_LevelID = Convert.ToInt32(pdr["LevelID"] == DBNull.Value ? 0 : pdr["LevelID"]);
			m_FunctionID = Convert.ToInt32(pdr["FunctionID"] == DBNull.Value ? 0 : pdr["FunctionID"]);
			m_RespCenterID = Convert.ToInt32(pdr["RespCenterID"] == DBNull.Value ? 0 : pdr["RespCenterID"]);
			m_ExpenseTypeID = Convert.ToInt32(pdr["ExpenseTypeID"] == DBNull.Value ? 0 : pdr["ExpenseTypeID"]);
			m_ExpenseCode = pdr["ExpenseCode"] == DBNull.Value ? string.Empty : pdr["ExpenseCode"].ToString().Trim();
			m_ArtificialPersonID = Convert.ToInt32(pdr["ArtificialPersonID"] == DBNull.Value ? 0 : pdr["ArtificialPersonID"]);
			m_SystemProfitName = pdr["SystemProfitName"] == DBNull.Value ? string.Empty : pdr["SystemProfitName"].ToString().Trim();
			m_ManageProfitCenterID = Convert.ToInt32(pdr["ManageProfitCenterID"] == DBNull.Value ? 0 : pdr["ManageProfitCenterID"]);
			m_SiteID = Convert.ToInt32(pdr["SiteID"] == DBNull.Value ? 0 : pdr["SiteID"]);
			m_BizFormID = Convert.ToInt32(pdr["BizFormID"] == DBNull.Value ? 0 : pdr["BizFormID"]);
			m_HRPresentNum = Convert.ToInt32(pdr["HRPresentNum"] == DBNull.Value ? 0 : pdr["HRPresentNum"]);
			m_HROrganizingNum = Convert.ToInt32(pdr["HROrganizingNum"] == DBNull.Value ? 0 : pdr["HROrganizingNum"]);
			m_WorkDuty = pdr["WorkDuty"] == DBNull.Value ? string.Empty : pdr["WorkDuty"].ToString().Trim();
			// DBNull dates become null, which Convert.ToDateTime turns into DateTime.MinValue, the
			// same value a new object holds.
			m_ValidDate = Convert.ToDateTime(pdr["ValidDate"] == DBNull.Value ? null : pdr["ValidDate"]);
			// DBNull flags map to 0, which converts to false; any non-zero numeric value converts
			// to true.
			m_IsActive = Convert.ToBoolean(pdr["IsActive"] == DBNull.Value ? 0 : pdr["IsActive"]);
			m_DeptCodeValidDate = Convert.ToDateTime(pdr["DeptCodeValidDate"] == DBNull.Value ? null : pdr["DeptCodeValidDate"]);
			m_IsDeptCodeActive = Convert.ToBoolean(pdr["IsDeptCodeActive"] == DBNull.Value ? 0 : pdr["IsDeptCodeActive"]);
			m_InvalidDate = Convert.ToDateTime(pdr["InvalidDate"] == DBNull.Value ? null : pdr["InvalidDate"]);
			m_HasClosed = Convert.ToBoolean(pdr["HasClosed"] == DBNull.Value ? 0 : pdr["HasClosed"]);
			m_Version = pdr["Version"] == DBNull.Value ? string.Empty : pdr["Version"].ToString().Trim();
			m_Remark = pdr["Remark"] == DBNull.Value ? string.Empty : pdr["Remark"].ToString().Trim();
			m_IsVirtual = Convert.ToBoolean(pdr["IsVirtual"] == DBNull.Value ? 0 : pdr["IsVirtual"]);
			m_IsDashedDept = Convert.ToBoolean(pdr["IsDashedDept"] == DBNull.Value ? 0 : pdr["IsDashedDept"]);
			m_CreateBy = pdr["CreateBy"] == DBNull.Value ? string.Empty : pdr["CreateBy"].ToString().Trim();
			m_CreateDate = Convert.ToDateTime(pdr["CreateDate"] == DBNull.Value ? null : pdr["CreateDate"]);
			m_LastUpdateBy = pdr["LastUpdateBy"] == DBNull.Value ? string.Empty : pdr["LastUpdateBy"].ToString().Trim();
			m_LastUpdateDate = Convert.ToDateTime(pdr["LastUpdateDate"] == DBNull.Value ? null : pdr["LastUpdateDate"]);
			m_HRPresentSupvNum = Convert.ToInt32(pdr["HRPresentSupvNum"] == DBNull.Value ? 0 : pdr["HRPresentSupvNum"]);
			m_HROrganizingSupvNum = Convert.ToInt32(pdr["HROrganizingSupvNum"] == DBNull.Value ? 0 : pdr["HROrganizingSupvNum"]);
			m_IsFunctionUnit = Convert.ToBoolean(pdr["IsFunctionUnit"] == DBNull.Value ? 0 : pdr["IsFunctionUnit"]);
			m_FuctionUnitLevel = Convert.ToInt32(pdr["FuctionUnitLevel"] == DBNull.Value ? 0 : pdr["FuctionUnitLevel"]);
			m_SortIndex = Convert.ToInt32(pdr["SortIndex"] == DBNull.Value ? 0 : pdr["SortIndex"]);;
			// NewCode is not read from the row but set to the GUID assigned above, so GUID must be
			// loaded before this line.
			m_NewCode = this.GUID;
            m_BUCode = pdr["BUCode"] == DBNull.Value ? string.Empty : pdr["BUCode"].ToString().Trim();
			// SupvID and AgentID1 come only from this reader; Save does not write them back.
			m_SupvID = pdr["SupvID"] == DBNull.Value ? string.Empty : pdr["SupvID"].ToString().Trim();
			m_AgentID1 = pdr["AgentID1"] == DBNull.Value ? string.Empty : pdr["AgentID1"].ToString().Trim();
		}

		#endregion
	}
}
