/*
 * Maps one department-supervisor row to an object and moves it between that object and the
 * database through CDAL stored-procedure calls. Load and LoadBySql fill the fields through
 * DataFromSource and mark the object as an existing row, while a freshly constructed object counts
 * as new. Save reads the IsNewAdded and IsDeleted flags to choose among insert, update, delete or
 * no call, so callers edit properties and set flags before saving. The static Exists and Delete
 * methods open and close their own connection.
 */
using System;
using System.Data;

using SecWiboDal;

namespace Org
{
	[Serializable]
	public class CDepartmentSupervisor
	{
		private int m_DepartmentSupervisorID;
		private string m_DeptGUID;
		private int m_SupvID;
		private int m_SupvPostTitleCode;
		private int m_SupvPostTypeCode;
		private int m_AuthorizedRankID;
		/// <summary>
		/// True from construction until DataFromSource runs; together with m_IsDeleted it decides
		/// which action Save takes.
		/// </summary>
		private bool m_IsNewAdded;
		private bool m_IsDeleted;
		/// <summary>
		/// Entry-order stamp set by CDepartmentSupervisors whenever the object is added; none of
		/// the database calls here read or write it.
		/// </summary>
		private int m_AddedOrderNo;
		private string m_CallerLanguage;
		private CDepartment m_Department;

		public int    DepartmentSupervisorID {	get { return m_DepartmentSupervisorID; } set { m_DepartmentSupervisorID = value; } }
		public string DeptGUID				{ get { return m_DeptGUID; } set { m_DeptGUID = value; } }
		public int    SupvID				{ get { return m_SupvID; } set { m_SupvID = value; } }
		public int    SupvPostTitleCode		{ get { return m_SupvPostTitleCode; } set { m_SupvPostTitleCode = value; } }
		public int    SupvPostTypeCode		{ get { return m_SupvPostTypeCode; } set { m_SupvPostTypeCode = value; } }
		public int    AuthorizedRankID		{ get { return m_AuthorizedRankID; } set { m_AuthorizedRankID = value; } }
		public bool   IsNewAdded			{ get { return m_IsNewAdded; } set { m_IsNewAdded = value; } }
		public bool   IsDeleted				{ get { return m_IsDeleted; } set { m_IsDeleted = value; } }
		public int    AddedOrderNo			{ get { return m_AddedOrderNo; } set { m_AddedOrderNo = value; } }
		public string CallerLanguage		{ get { return m_CallerLanguage; } set { m_CallerLanguage = value; } }
		
		public CDepartment Department
		{
			// Rebuilds the department on every read instead of reusing m_Department: an empty
			// GUID, or one for which CDepartment.Exists is false, yields null, so each access
			// costs an existence check plus a load.
			get 
			{ 
				if ( m_DeptGUID != "" )
				{
					if ( CDepartment.Exists( DeptGUID ) )
						m_Department = new CDepartment( m_DeptGUID );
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

		public static readonly string ClassName = "CDepartmentSupervisor";

		public CDepartmentSupervisor()
		{
			SetDefaultValue();
		}

		/// <summary>
		/// Copies the stored fields and both state flags; CallerLanguage and the cached department
		/// are not carried over, so the copy starts with CallerLanguage unset.
		/// </summary>
		public CDepartmentSupervisor Copy()
		{
			CDepartmentSupervisor obj = new CDepartmentSupervisor();
			obj.DepartmentSupervisorID = m_DepartmentSupervisorID;
			obj.DeptGUID = m_DeptGUID;
			obj.SupvID = m_SupvID;
			obj.SupvPostTitleCode = m_SupvPostTitleCode;
			obj.SupvPostTypeCode = m_SupvPostTypeCode;
			obj.AuthorizedRankID = m_AuthorizedRankID;
			obj.IsNewAdded = m_IsNewAdded;
			obj.IsDeleted = m_IsDeleted;
			obj.AddedOrderNo = m_AddedOrderNo;
			return obj;
		}

		public static bool Exists( string empNo )
		{
			bool brtn = false;
			CDAL dal = null;
			try
			{
				dal = new CDAL();
				dal.CmdType = CmdType.StoredProcedure;
				// Calls the shared select/delete procedure in its EXISTS mode, with empNo quoted
				// as a SQL string by CUtility.ToSQL.
				brtn = dal.ExecBoolean( "DepartmentSupervisorSelDel_sp", "'zh-tw'", "'EXISTS'", CUtility.ToSQL( empNo, "STRING" ) );
			}
			catch( Exception ex )
			{
				// Wraps any failure with the class and method name, keeping only the inner
				// message.
				throw new Exception( ClassName + ".Exists:Error occurred.-->" + ex.Message );
			}
			finally
			{
				dal.CloseConn(); 
			}

			return brtn;
		}
		
		public bool Load( int pnDepartmentSupervisorID )
		{
			IDataReader dr = null;
			CDAL dal = null;
			bool brtn = false;
		
			try
			{
				dal = new CDAL();
				dal.CmdType = CmdType.StoredProcedure;
				// ONE mode selects by the numeric ID; only the first returned row is used, and an
				// empty result leaves the fields untouched and returns false.
				dr = dal.ExecReader( "DepartmentSupervisorSelDel_sp", "'zh-tw'", "'ONE'", pnDepartmentSupervisorID  );

				//get the first row
				if ( dr.Read() )
				{
					DataFromSource( dr );
					brtn = true;
				}
				else
				{
					brtn = false;
				}
			}
			catch( Exception ex )
			{
				throw new Exception( ClassName + ".Load:Error occurred.-->" + ex.Message );
			}
			finally
			{
				if ( dr != null )
				{
					if ( !dr.IsClosed )
						dr.Close();
					dr.Dispose();
				}
				dal.CloseConn();
			}

			return brtn;
		}
		
		/// <summary>
		/// Runs the caller's SQL text as given and turns every returned row into an object through
		/// DataFromSource; no rows gives an empty collection, not null. The collection's Add
		/// numbers the objects 1, 2, 3 in reader order.
		/// </summary>
		public static CDepartmentSupervisors LoadBySql( string psSql )
		{
			CDepartmentSupervisor obj;
			CDepartmentSupervisors objs = null;
			IDataReader dr = null;
			CDAL dal = null;

			try
			{
				objs = new CDepartmentSupervisors();
				dal = new CDAL();
				dal.CmdType = CmdType.Text;
				dr = dal.ExecReader( psSql );

				while ( dr.Read() )
				{
					obj = new CDepartmentSupervisor();
					obj.DataFromSource( dr );
					objs.Add( obj );
					obj = null;
				}	
			}
			catch ( Exception ex )
			{
				throw new Exception( ClassName + ".LoadBySql:" + ex.Message );
			}
			finally
			{
				if ( dr != null )
				{
					if ( !dr.IsClosed )
						dr.Close();
					dr.Dispose();
				}
				dal.CloseConn();
			}

			return objs;
		}

		/// <summary>
		/// Chooses the action from the flags: new and deleted means the row never reached the
		/// database, so nothing runs and true is returned; new alone inserts, deleted alone
		/// deletes, and neither updates.
		/// </summary>
		public bool Save( CDAL poDAL )
		{
			string lsAction = "";

			if ( IsNewAdded )
			{
				if ( IsDeleted )
					//deleted "new" object
					return true;
				else
					lsAction = "NEW";
			}
			else
			{
				if ( IsDeleted )
					lsAction = "DELETE";
				else
					lsAction = "EDIT";
			}

			// Edit and delete target an existing row, so they need the ID that DataFromSource set;
			// zero means the object was never loaded.
			if ( lsAction != "NEW" )
			{
				if ( m_DepartmentSupervisorID == 0 )
				{
					throw new Exception( ClassName + ".Save:DepartmentSupervisorID can not be empty." );
				}
			}

			// A caller-supplied CDAL lets several saves share one connection; the connection is
			// closed here only when this method created it, on success and on failure alike.
			CDAL dal;
			if ( poDAL == null )
			{
					dal = new CDAL();
			}
			else
			{
				dal = poDAL;
			}

			try
			{
				if ( lsAction == "DELETE" )
				{
					dal.CmdType = CmdType.StoredProcedure;
					dal.ExecNonQuery( "DepartmentSupervisorSelDel_sp", "'zh-tw'", "'DELETE'", m_DepartmentSupervisorID );
				}
				else
				{
					dal.CmdType = CmdType.StoredProcedure;
					// One procedure handles both NEW and EDIT; on NEW the ID passed is whatever
					// the field holds, which is 0 unless it was set.
					dal.ExecNonQuery( "DepartmentSupervisorNewEdt_sp", "'zh-tw'", lsAction, m_DepartmentSupervisorID, CUtility.ToSQL( m_DeptGUID, "STRING"), m_SupvID, m_SupvPostTitleCode, m_SupvPostTypeCode, m_AuthorizedRankID );
				}
				if ( poDAL == null )
				{
					dal.CloseConn();
				}
				return true;
			}
			catch ( Exception ex )
			{
				if ( poDAL == null )
				{
					dal.CloseConn();
				}
				throw new Exception( ClassName + ".Save:" + ex.Message );
			}
		}

		/// <summary>
		/// Deletes by ID without loading an object, and also passes psLUpBy, which the delete path
		/// in Save does not send.
		/// </summary>
		public static bool Delete( string psLUpBy, int pnDepartmentSupervisorID )
		{
			if ( pnDepartmentSupervisorID == 0 )
				throw new Exception( ClassName + ".Delete:DepartmentSupervisorID can not be empty." );

			CDAL dal = null;
			try
			{
				dal = new CDAL();
				dal.CmdType = CmdType.StoredProcedure;
				dal.ExecNonQuery( "DepartmentSupervisorSelDel_sp", "'zh-tw'", "'DELETE'", pnDepartmentSupervisorID, CUtility.ToSQL( psLUpBy, "STRING" ) );
			}
			catch ( Exception ex )
			{
				throw new Exception( ClassName + ".Delete:" + ex.Message );
			}
			finally
			{
				dal.CloseConn();
			}
			return true;
		}

		/// <summary>
		/// Marks the object as new and sets the GUID to an empty string, so the Department getter
		/// returns null until a GUID is assigned.
		/// </summary>
		private void SetDefaultValue()
		{
			m_IsNewAdded = true;
			m_IsDeleted = false;
			m_DeptGUID = "";
        }

		/// <summary>
		/// Reads columns by name, mapping DBNull to 0 for the numbers and to an empty string for
		/// the GUID, which is also trimmed; afterwards the object counts as an existing, undeleted
		/// row.
		/// </summary>
		public void DataFromSource( IDataReader pdr )
		{
			m_IsNewAdded = false;
			m_IsDeleted = false;
 			m_DepartmentSupervisorID = Convert.ToInt32( pdr["DepartmentSupervisorID"] == System.DBNull.Value ? 0 : pdr["DepartmentSupervisorID"] );
			m_DeptGUID = pdr["DeptGUID"] == System.DBNull.Value ? string.Empty : pdr["DeptGUID"].ToString().Trim();
			m_SupvID = Convert.ToInt32( pdr["SupvID"] == System.DBNull.Value ? 0 : pdr["SupvID"] );
			m_SupvPostTitleCode = Convert.ToInt32( pdr["SupvPostTitleCode"] == System.DBNull.Value ? 0 : pdr["SupvPostTitleCode"] );
			m_SupvPostTypeCode = Convert.ToInt32( pdr["SupvPostTypeCode"] == System.DBNull.Value ? 0 : pdr["SupvPostTypeCode"] );
			m_AuthorizedRankID = Convert.ToInt32( pdr["AuthorizedRankID"] == System.DBNull.Value ? 0 : pdr["AuthorizedRankID"] );
		}
	}
}
