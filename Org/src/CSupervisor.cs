/*
 * Maps one Supervisor database row onto a CSupervisor object, a typed collection of those objects,
 * and an enumerator over that collection. Static methods open their own CDAL and call the
 * SupervisorSelDel_sp stored procedure with an option string such as 'ONE', 'PAGE', 'ALL',
 * 'EXISTS' or 'DELETE'. Each row read is copied into a fresh instance through DataFromSource. Save
 * decides between NEW, EDIT and DELETE from the IsNewAdded and IsDeleted flags. It either runs
 * inside a caller's CDAL transaction or opens and commits its own. It then saves every linked
 * CDepartmentSupervisor on the same CDAL.
 */
using System;
using System.Data;
using System.Collections;

using SecWiboDal;

namespace Org
{
	/// <summary>
	/// Object mapping for table Supervisor.
	/// </summary>
	[Serializable()]
	public class CSupervisor
	{
		/// <summary>主管流水號</summary>
		private int				m_SupvID;
		/// <summary>主管姓名</summary>
		private string			m_SupvName;
		/// <summary>主管工號</summary>
		private string			m_SupvEmployeeCode;
		/// <summary>主管職等</summary>
		private int				m_SupvPostCode;
		/// <summary>電子郵件</summary>
		private string			m_Email;		
		/// <summary>序號</summary>
		private int				m_NewCode;	
		/// <summary>CDepartmentSupervisors</summary>		
		private CDepartmentSupervisors	m_DepartmentSupervisors = null;

		/// <summary>IsNewAdded</summary>		
		private bool			m_IsNewAdded;
		/// <summary>IsDeleted</summary>		
		private bool			m_IsDeleted;
		/// <summary>AddedOrder</summary>		
		private int				m_AddedOrderNo;
        
        /// <summary>CallerLanguage</summary>
        private string          m_CallerLanguage;

        /// <summary>SupvID</summary>
        public int SupvID{
			set{ m_SupvID = value; }
			get{ return m_SupvID; }
		}
        /// <summary>SupvName</summary>
        public string SupvName{
			set{ m_SupvName = value;}
			get{ return m_SupvName;}
		}
        /// <summary>SupvEmployeeCode</summary>
        public string SupvEmployeeCode{
			set{ m_SupvEmployeeCode = value;}
			get{ return m_SupvEmployeeCode;}
		}
        /// <summary>SupvPostCode</summary>
        public int SupvPostCode{
			set{ m_SupvPostCode = value; }
			get{ return m_SupvPostCode; }
		}
        /// <summary>Email</summary>
        public string Email{
			set{ m_Email = value;}
			get{ return m_Email;}
		}
		/// <summary>NewCode</summary>		
		public int NewCode{
			set{ m_NewCode = value;}
			get{ return m_NewCode;}
		}
		/// <summary>CDepartmentSupervisors</summary>        
		public CDepartmentSupervisors DepartmentSupervisors{
			// Stores the reference as given. Save walks whatever collection is held here and calls
			// Save on each item with its own CDAL.
			set{ m_DepartmentSupervisors = value;}
			get{ return m_DepartmentSupervisors;}
		}

		/// <summary>IsNewAdded. 是否為新加入</summary>        
		public bool IsNewAdded{
			set{ m_IsNewAdded = value;}
			get{ return m_IsNewAdded;}
		}
		/// <summary>IsDeleted. 是否已被刪除</summary>        
		public bool IsDeleted{
			set{ m_IsDeleted = value;}
			get{ return m_IsDeleted;}
		}
		/// <summary>AddedOrderNo. 新加入的順序, 不儲存進資料庫中, 只用於判別順序用</summary>		
		public int AddedOrderNo{
			// Save never passes this value to the database, so it only has meaning while the
			// object is in memory.
			set{ m_AddedOrderNo = value;}
			get{ return m_AddedOrderNo;}
		}
        /// <summary>CallerLanguage</summary>
        public string CallerLanguage
        {
            set { m_CallerLanguage = value; }
            get { return m_CallerLanguage; }
        }

        /// <summary>Class constructor.</summary>
        public CSupervisor()
		{		
			// A new instance starts flagged as new with empty strings and a zero SupvID. Calling
			// Save before SupvID is set therefore throws.
			SetDefaultValue();
		}

		/// <summary>
		/// Used as the prefix of every error message this class raises, so the failing class and
		/// method can be seen in the wrapped exception text.
		/// </summary>
		public static readonly string ClassName = "CSupervisor";

		/// <summary>Copy instance</summary>
        public CSupervisor Copy()
		{
			// Copies the identity, data and state flags into a new instance, so the copy saves
			// with the same NEW, EDIT or DELETE choice as the source.
			CSupervisor loObj = new CSupervisor();
			
			loObj.SupvID = m_SupvID;			
			loObj.SupvName = m_SupvName;			
			loObj.SupvEmployeeCode = m_SupvEmployeeCode;			
			loObj.SupvPostCode = m_SupvPostCode;			
			loObj.Email = m_Email;			

			loObj.NewCode = m_NewCode;			
			// Only the reference is copied, so the copy and the source share one
			// DepartmentSupervisors collection and see each other's changes to it.
			loObj.DepartmentSupervisors = m_DepartmentSupervisors;
			
			loObj.IsNewAdded = m_IsNewAdded;			
			loObj.IsDeleted = m_IsDeleted;		
			loObj.AddedOrderNo = m_AddedOrderNo;	
			return loObj;
		}

        /// <summary>是否存在Supervisor  </summary>
        /// <param name="empNo">主管工號</param>
        /// <returns>是否存在</returns>
        public static bool Exists(string empNo)
		{            
            // Stays false unless the stored procedure call succeeds and reports a match.
            bool lbExists = false;
			CDAL loDALLocal = null;
			try
			{
				loDALLocal = new CDAL();
				loDALLocal.CmdType = CmdType.StoredProcedure;
				
				// Asks the procedure, with the 'EXISTS' option, whether a supervisor with the
				// given employee code is present.
				lbExists = loDALLocal.ExecBoolean("SupervisorSelDel_sp"				
					,"'zh-tw'"
					,"'EXISTS'"					
					,"N" + CUtility.ToSQL(empNo, "STRING")
					);
			}
			catch(Exception ex)
			{
                // The original exception is replaced by a new one carrying only its message, so
                // callers lose the inner stack trace.
                string lsErrorMsg = ClassName + ".Exists:Error occurred.-->" + ex.Message;
                throw new Exception(lsErrorMsg);
			}
			finally
			{     
                // Closes the connection whether the query succeeded or threw.
                loDALLocal.CloseConn();
			}
            return lbExists;
		}

        /// <summary>透過CSupervisor的key來取得Supervisor</summary>
        /// <param name="pnSupvID">主管流水號</param>
        /// <returns>是否有存在相對應的Supervisor</returns>
        public bool Load(int pnSupvID)
		{      
			// Fills this instance in place from the row whose SupvID matches.
			IDataReader loIDR = null;   
			CDAL loDALLocal = null;
            bool lbLoad = false;
			try
			{
				loDALLocal = new CDAL();
				loDALLocal.CmdType = CmdType.StoredProcedure;
				loIDR = loDALLocal.ExecReader("SupervisorSelDel_sp"				
					,"'zh-tw'"
					,"'ONE'"					
					,pnSupvID					
					);
				// Only the first row is read. When no row comes back, the result is false and the
				// fields keep their earlier values.
				if(loIDR.Read())
				{
				    DataFromSource(loIDR);	
                    lbLoad = true;
				}
                else
                {
                    lbLoad = false;
                }
			}
			catch(Exception ex)
			{
                throw new Exception(ClassName + ".Load:Error occurred.-->" + ex.Message);
			}
			finally
			{				
				// The reader is closed before the connection, and only if it was actually opened.
				if(loIDR != null)
				{
					if(loIDR.IsClosed == false) loIDR.Close();
					loIDR.Dispose();
				}
                loDALLocal.CloseConn();
			}
            return lbLoad;
        }        
        
        /// <summary>依條件載入記錄</summary>
        /// <param name="pnPageIndex">目前頁。pnPageIndex=1時，從第一筆開始讀起</param>
        /// <param name="pnPageSize">每頁筆數</param>
        /// <returns>CSupervisors</returns>
        public static CSupervisors LoadPage(int pnPageIndex, int pnPageSize)
        {
            // Returns an empty collection, never null, when the page has no rows.
            CSupervisors loObjs = null;
            CSupervisor loObj;
            IDataReader loIDR = null;
            CDAL loDALLocal = null;

            try
            {
                loObjs = new CSupervisors();
          				
				loDALLocal = new CDAL();
				loDALLocal.CmdType = CmdType.StoredProcedure;
				// Passes the page number and page size to the procedure's 'PAGE' option. A page
				// index of 1 starts at the first record.
				loIDR = loDALLocal.ExecReader("SupervisorSelDel_sp"														
					,"'zh-tw'"
					,"'PAGE'"					
					,pnPageIndex					
					,pnPageSize					
					);                
				// Each row becomes a new CSupervisor marked as loaded rather than new, so saving
				// one of them later takes the EDIT or DELETE path.
				while(loIDR.Read())
				{
                    loObj = new CSupervisor();
                    loObj.DataFromSource(loIDR);	
                    loObjs.Add(loObj);
                    loObj = null;
				}
            }
            catch (Exception ex)
            {
                throw new Exception(ClassName + ".LoadPage:" + ex.Message);
            }
            finally
            {                
				if(loIDR != null)
				{
					if(loIDR.IsClosed == false) loIDR.Close();
					loIDR.Dispose();
				}
                loDALLocal.CloseConn();
            }
            return loObjs;
        }

        /// <summary>依條件載入記錄</summary>
        /// <param name="psSql">SQL指令</param>        
        /// <returns>CSupervisors</returns>
        public static CSupervisors LoadBySql(string psSql)
        {
            CSupervisors loObjs = null;
            CSupervisor loObj;
            IDataReader loIDR = null;
            CDAL loDALLocal = null;

            try
            {
                loObjs = new CSupervisors();
                
				loDALLocal = new CDAL();
				// Unlike the other loaders, the text is run as a plain command, not as a stored
				// procedure.
				loDALLocal.CmdType = CmdType.Text;
				// The SQL text is run exactly as given, and its result columns must include every
				// column name that DataFromSource reads.
				loIDR = loDALLocal.ExecReader(psSql);     
                
				while(loIDR.Read())
				{
                    loObj = new CSupervisor();
                    loObj.DataFromSource(loIDR);	
                    loObjs.Add(loObj);
                    loObj = null;
				}
            }
            catch (Exception ex)
            {
                throw new Exception(ClassName + ".LoadBySql:" + ex.Message);
            }
            finally
            {                
				if(loIDR != null)
				{
					if(loIDR.IsClosed == false) loIDR.Close();
					loIDR.Dispose();
				}
                loDALLocal.CloseConn();
            }
            return loObjs;
        }

		/// <summary>Load all </summary>
		/// <returns>CSupervisors</returns>
        public static CSupervisors LoadAll()
		{
            CSupervisors loObjs = null;
            CSupervisor loObj;
            IDataReader loIDR = null;
            CDAL loDALLocal = null;            
            try
            {
                loObjs = new CSupervisors();
                
				loDALLocal = new CDAL();
				loDALLocal.CmdType = CmdType.StoredProcedure;
				// The 'ALL' option takes no further arguments. The rows are mapped in the order
				// the procedure returns them.
				loIDR = loDALLocal.ExecReader("SupervisorSelDel_sp"														
					,"'zh-tw'"
					,"'ALL'"					
					);                
				while(loIDR.Read())
				{
                    loObj = new CSupervisor();
                    loObj.DataFromSource(loIDR);	
                    loObjs.Add(loObj);
                    loObj = null;
				}
            }
            catch (Exception ex)
            {
                throw new Exception(ClassName + ".LoadAll:" + ex.Message);
            }
            finally
            {                
				if(loIDR != null)
				{
					if(loIDR.IsClosed == false) loIDR.Close();
					loIDR.Dispose();
				}
                loDALLocal.CloseConn();
            }            
            return loObjs;
		}

		/// <summary>取得部門主管物件  DepartmentSupervisors. 可寫可不寫</summary>
		/// <returns>是否載入成功</returns>
        public bool LoadDepartmentSupervisor(int SupvID)
		{
            CDepartmentSupervisor loObj;
            CDepartmentSupervisors loObjs = null;
            IDataReader loIDR = null;
			CDAL loDALLocal = null;			
			// The CDAL is created before the try block, so a failure in its constructor reaches
			// the caller unwrapped.
			loDALLocal = new CDAL();
			loDALLocal.CmdType = CmdType.StoredProcedure;
            try
            {
                loObjs = new CDepartmentSupervisors();
                // The 'DETAIL' option returns the department links of the given SupvID. That
                // SupvID comes from the argument, not from this instance's m_SupvID.
                loIDR = loDALLocal.ExecReader("DepartmentSupervisorSelDel_sp"				
					,"'zh-tw'"
					,"'DETAIL'"					
					,SupvID					
					);
				while(loIDR.Read())
				{
                    loObj = new CDepartmentSupervisor();
                    loObj.DataFromSource(loIDR);	
                    loObjs.Add(loObj);
                    loObj = null;
				}
				// The field is replaced only after every row has been read. If reading fails
				// partway, the previously held collection stays in place.
				m_DepartmentSupervisors=loObjs;
            }
            catch (Exception ex)
            {
                throw new Exception(ClassName + ".LoadDetail:" + ex.Message);
            }
            finally
            {                
				if(loIDR != null)
				{
					if(loIDR.IsClosed == false) loIDR.Close();
					loIDR.Dispose();
				}
                loDALLocal.CloseConn();
            }                        
            // Returns true after any successful read, including one that found no rows and left an
            // empty collection.
            return true;
		}
        
        /// <summary>Save Supervisor</summary>
        /// <param name="poDAL">CDAL</param>
        /// <returns>Boolean</returns>
        public bool Save(CDAL poDAL)
		{
			
			// Maps the two flags to an action. New and deleted means nothing to store, new alone
			// means NEW, loaded and deleted means DELETE, and loaded otherwise means EDIT.
			string lsOption = "";
			if(IsNewAdded)
			{
				// An object that was added and then deleted before saving was never in the
				// database, so it returns at once without touching any CDAL.
				if(IsDeleted) return true;
				else lsOption = "NEW";
			}
			else
			{
				if(IsDeleted) lsOption = "DELETE";
				else lsOption = "EDIT";
			}

			if(lsOption == "NEW")
			{
				// Only the NEW path checks SupvID, because the insert sends the key value itself.
				if(m_SupvID == 0)
				{
					throw new Exception(ClassName + ".Save:SupvID can not be empty.");
				}
			}

			CDAL loDALLocal = null;
			// With no CDAL supplied, this method owns the transaction: it begins, commits or rolls
			// back, and closes the connection itself. With a CDAL supplied, all of that is left to
			// the caller.
			if(poDAL == null)
			{
				loDALLocal = new CDAL();
				loDALLocal.BeginTrans();
			}
			else
			{
				loDALLocal = poDAL;
			}
			try
			{
				if(lsOption == "DELETE")
				{
					loDALLocal.CmdType = CmdType.StoredProcedure;
					loDALLocal.ExecNonQuery("SupervisorSelDel_sp"				
						,"'zh-tw'"
						,"'DELETE'"						
						,m_SupvID						
						);
					// Deleting a supervisor also clears its department links through the
					// 'DELETEITEMS' option, inside the same transaction.
					loDALLocal.ExecNonQuery("DepartmentSupervisorSelDel_sp"				
						,"'zh-tw'"
						,"'DELETEITEMS'"						
						,m_SupvID						
						);
				}
				else
				{
					loDALLocal.CmdType = CmdType.StoredProcedure;
					// NEW and EDIT share one procedure, and lsOption tells it which one to do. The
					// strings go through CUtility.ToSQL with an "N" prefix added in front.
					loDALLocal.ExecNonQuery("SupervisorNewEdt_sp"				
						,"'zh-tw'"
						,lsOption				
						,m_SupvID						
                        ,"N" + CUtility.ToSQL(m_SupvName, "STRING")                         
                        ,"N" + CUtility.ToSQL(m_SupvEmployeeCode, "STRING")                         
						,m_SupvPostCode						
                        ,"N" + CUtility.ToSQL(m_Email, "STRING")                         
						,m_NewCode						
						);
				}
				// Child links are saved after the parent statement on the same CDAL. This runs on
				// the DELETE path too, where each child's own flags decide what it does.
				if(m_DepartmentSupervisors != null)
				{
					foreach(CDepartmentSupervisor loObj in DepartmentSupervisors)
					{
						loObj.Save(loDALLocal);
					}
				}
				// A caller-owned transaction is neither committed nor closed here, so several
				// objects can be saved atomically under one CDAL.
				if(poDAL == null)
				{
					loDALLocal.CommitTrans();
					loDALLocal.CloseConn();
				}
				return true;
			}
			catch(Exception ex)
			{
				// Rollback happens only for a transaction this method began. With a caller's CDAL,
				// the wrapped exception is left for the caller to roll back.
				if(poDAL == null)
				{
					loDALLocal.RollbackTrans();
					loDALLocal.CloseConn();
				}
				throw new Exception(ClassName + ".Save:" + ex.Message);
			}
		}
        
        /// <summary>刪除Supervisor</summary>
        /// <param name="psLUpBy">異動者</param>
        /// <param name="pnSupvID">主管流水號</param>
        /// <returns>是否刪除成功</returns>
        public static bool Delete(string psLUpBy, int pnSupvID)
		{	
			// A zero id is refused before any connection is opened.
			if(pnSupvID == 0)
			{
				throw new Exception(ClassName + ".Delete:SupvID can not be empty.");
			}

			CDAL loDALLocal = null;
			try
			{
				loDALLocal = new CDAL();
				loDALLocal.CmdType = CmdType.StoredProcedure;
				// Unlike the DELETE path in Save, this sends the updater name as an extra
				// argument. It runs without an explicit transaction and does not remove department
				// links.
				loDALLocal.ExecNonQuery("SupervisorSelDel_sp"				
					,"'zh-tw'"
					,"'DELETE'"						
					,pnSupvID						
					,"N" + CUtility.ToSQL(psLUpBy, "STRING")
					);
				return true;
			}
			catch(Exception ex)
			{
				throw new Exception(ClassName + ".Delete:" + ex.Message);
			}
			finally
			{
                loDALLocal.CloseConn();
			}
		}

		/// <summary>設定欄位的預設值。當Instance時會使用到</summary>
        private void SetDefaultValue()
		{
			// Marks the object as unsaved so that Save chooses NEW.
			m_IsNewAdded = true;
			m_IsDeleted = false;
			// Strings start empty rather than null, so the ToSQL calls in Save always receive a
			// string.
			m_SupvName = "";			
			m_SupvEmployeeCode = "";			
			m_Email = "";			
		}
        /// <summary>從IDataReader中，設定Instance的欄位値</summary>
        /// <param name="pdr">IDataReader</param>
        public void DataFromSource(IDataReader pdr)
        {
			// A row that came from the database is treated as existing and not deleted, so a
			// following Save issues EDIT.
			m_IsNewAdded = false;
			m_IsDeleted = false;			
			// DBNull becomes 0 for integers and an empty string for text. A name stored as "ab  "
			// loads as "ab" because of the Trim.
			m_SupvID = Convert.ToInt32(pdr["SupvID"] == System.DBNull.Value ? 0 : pdr["SupvID"]);			
			m_SupvName = pdr["SupvName"] == System.DBNull.Value ? string.Empty : pdr["SupvName"].ToString().Trim();			
			m_SupvEmployeeCode = pdr["SupvEmployeeCode"] == System.DBNull.Value ? string.Empty : pdr["SupvEmployeeCode"].ToString().Trim();			
			m_SupvPostCode = Convert.ToInt32(pdr["SupvPostCode"] == System.DBNull.Value ? 0 : pdr["SupvPostCode"]);			
			m_Email = pdr["Email"] == System.DBNull.Value ? string.Empty : pdr["Email"].ToString().Trim();			

			// NewCode is set equal to the loaded key. For a row with SupvID 7, NewCode becomes 7
			// and is sent back unchanged on EDIT.
			m_NewCode = m_SupvID;
		}

	}

	/// <summary>
	/// Collections class of Supervisor.
	/// </summary>
	public class CSupervisors : CollectionBase
	{
		/// <summary>取得新增時，要使用的 AddedOrder</summary>
        public int NextAddedOrder{
			// Starts at 1.
			get{return m_NextAddedOrderNo;}
		}

        /// <summary>The nextAddedOrderNo. 表格中新增項目時, 會被自動加上去的</summary>
        private int m_NextAddedOrderNo = 1;
        /// <summary>CSupervisors</summary>
        public CSupervisors()
		{
		}

		/// <summary>將CSupervisors加入背後的collection list中</summary>
		/// <param name="objs">CSupervisors</param>
        public CSupervisors(CSupervisors objs)
		{
			// Copies references only, so both collections hold the same CSupervisor objects.
			AddRange(objs);		
		}
		/// <summary>將array of CSupervisor裡的Supervisor物件加入背後的collection list中</summary>
		/// <param name="arrObj">array of CSupervisor</param>
        public CSupervisors(CSupervisor[] arrObj)
		{
			AddRange(arrObj);	
		}
		/// <summary>Indexer</summary>
		/// <param name="index">位置</param>
		/// <returns>CSupervisor</returns>        
        public CSupervisor this[int index]
		{
			// The cast matches the typed Add and Insert members, which only ever put CSupervisor
			// objects into the list.
			get{return (CSupervisor)List[index];}
		}
		/// <summary>傳回CSupervisor物件是否存在背後的collection list中</summary>
		/// <param name="obj">CSupervisor</param>
		/// <returns>boolean 是否存在</returns>        
        public bool Contains(CSupervisor obj)
		{
			return List.Contains(obj);
		}
		/// <summary>傳回CSupervisor物件在背後collection list中的位置</summary>
		/// <param name="obj">CSupervisor</param>
		/// <returns>CSupervisor物件在background collection list中的index, 若不存在則為-1</returns>        
        public int IndexOf(CSupervisor obj)
		{
			return (List.IndexOf(obj));
		}
		/// <summary>將一個CSupervisor物件加入背後的collection list中。會回傳插入的位置 (不建議使用</summary>
		/// <param name="obj">CSupervisor</param>
		/// <returns>CSupervisor物件插入的位置</returns>
        public int Add(CSupervisor obj)
		{
			// Returns the zero-based position at which the item was appended.
			return (List.Add(obj));		
		}
		/// <summary>將CSupervisor物件加入背後的collection list中</summary>
		/// <param name="objs">CSupervisors</param>
        public void AddRange(CSupervisors objs)
		{
			for(int i=0; i<objs.Count; i++)
			{ 
				// Reads the source's protected List directly, in index order, so items keep their
				// relative order.
				CSupervisor loObj = (CSupervisor)objs.List[i];
				Add(loObj);
			}
		}
		/// <summary>將array of CSupervisor裡的Supervisor物件加入背後的collection list中</summary>
		/// <param name="arrObj">array of CSupervisor</param>
        public void AddRange(CSupervisor[] arrObj)
		{
			for(int i=0; i<arrObj.Length; i++)
			{ 
				CSupervisor loObj = arrObj[i];
				Add(loObj);
			}
		}
		/// <summary>將CSupervisor物件插入到background collection list中特別的位置中</summary>
		/// <param name="index">要插入的特別位置</param>
		/// <param name="obj">CSupervisor</param>
        public void Insert(int index, CSupervisor obj)
		{
			List.Insert(index, obj);
		}
		/// <summary>將CSupervisor物件從background collection list中移除</summary>
		/// <param name="obj">CSupervisor</param>
        public void Remove(CSupervisor obj)
		{
			List.Remove(obj);
		}
		/// <summary>執行System.Array.CopyTo()</summary>
		/// <param name="arrObj">CSupervisor Array</param>
		/// <param name="index">開始的index</param>
        public void CopyTo(CSupervisor[] arrObj, int index)
		{
			List.CopyTo(arrObj, index);
		}		
        ///<summary>Create CSupervisorsEnumerator.實作IEnumerable.GetEnumerator()</summary>
        public new CSupervisorsEnumerator GetEnumerator()
		{
			// The `new` modifier hides CollectionBase.GetEnumerator, so a foreach over a
			// CSupervisors-typed variable gets a typed Current. Enumerating through an IEnumerable
			// reference still gets the base enumerator.
			return new CSupervisorsEnumerator(this);
		}
	}

	/// <summary>
	/// Enumerator for CSupervisors
	/// </summary>
	public class CSupervisorsEnumerator : System.Collections.IEnumerator
	{
		private System.Collections.IEnumerator _enumerator;
		private System.Collections.IEnumerable _temp;
        /// <summary>CSupervisorsEnumerator</summary>
        public CSupervisorsEnumerator(CSupervisors mappings)
		{
			// The cast to IEnumerable dispatches to CollectionBase's interface enumerator, not to
			// the hiding method above, which keeps this from recursing into itself.
			_temp = ((System.Collections.IEnumerable)(mappings));
			_enumerator = _temp.GetEnumerator();
		}
        /// <summary>return CSupervisor</summary>
        public CSupervisor Current   
		{
			get	{return ((CSupervisor)(_enumerator.Current));}
		}
		/// <summary>
		/// The explicit interface members forward to the same inner enumerator, so typed and
		/// untyped callers move through one shared position.
		/// </summary>
		object System.Collections.IEnumerator.Current{get{return _enumerator.Current;}}

        /// <summary>MoveNext</summary>
        public bool MoveNext() {return _enumerator.MoveNext();}		
		bool System.Collections.IEnumerator.MoveNext(){return _enumerator.MoveNext();}
        /// <summary>Reset</summary>
        public void Reset(){_enumerator.Reset();}
		void System.Collections.IEnumerator.Reset(){_enumerator.Reset();}
	}
}
