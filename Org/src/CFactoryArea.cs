/*
 * Maps one factory-area record to an object and moves it to and from the database through CDAL and
 * two stored procedures: one for selects and deletes, one for inserts and edits. Exists, LoadPage,
 * LoadBySql and LoadAll are static readers that build objects through DataFromSource, collected
 * into CFactoryAreas, while Load fills the current instance the same way. The IsNewAdded and
 * IsDeleted flags decide which operation Save sends: the default constructor sets them true and
 * false, and DataFromSource sets both false. Every method that creates its own CDAL closes it
 * before returning or rethrowing, and every database failure is rethrown as a new Exception whose
 * message starts with the class name.
 */
using System.Data;
using SecWiboDal;
namespace Org
{
	/// <summary>
	/// FactoryArea  物件類別。
	/// </summary>
	public class CFactoryArea
	{
		/// <summary>
		/// Prefix used in every exception message this class throws.
		/// </summary>
		public static readonly string ClassName = "CFactoryArea";
		// Constructors
		//----------------------------------------------
		public CFactoryArea()
		{
			// Empty strings and the new-record flag mean Save on an untouched instance sends NEW
			// and fails only if AreaID is still empty.
			SetDefaultValue();
		}

        public CFactoryArea(string psKey)
        {
            // Skips SetDefaultValue and relies on Load to fill every field; when no row matches,
            // Load throws, so the constructor throws and no object is obtained.
            Load(psKey);
        }

        const string msOrgDB = "FIHORGDB";

		//----------------------------------------------

        //----------------------------------------------
        public string AreaID
		{
			set{ m_AreaID=value;}
			get{ return m_AreaID;}
		}
        //----------------------------------------------
        public string CName
		{
			set{ m_CName=value;}
			get{ return m_CName;}
		}
        //----------------------------------------------
        public string EName
		{
			set{ m_EName=value;}
			get{ return m_EName;}
		}
        //----------------------------------------------
        public string CountryCode
		{
			set{ m_CountryCode=value;}
			get{ return m_CountryCode;}
		}
        //----------------------------------------------
        public string State
		{
			set{ m_State=value;}
			get{ return m_State;}
		}
        //----------------------------------------------
        public string Address
		{
			set{ m_Address=value;}
			get{ return m_Address;}
		}
        //----------------------------------------------
        public string Note
		{
			set{ m_Note=value;}
			get{ return m_Note;}
		}
        //----------------------------------------------
        public string LUpBy
		{
			set{ m_LUpBy=value;}
			get{ return m_LUpBy;}
		}
		public System.DateTime LUpDt 
		{
			set{ m_LUpDt= value;}
			get{ return m_LUpDt; }
		}

        public string NewCode
        {
            // After a load this equals AreaID; Save sends AreaID and NewCode side by side on NEW
            // and EDIT.
            set { m_NewCode = value; }
            get { return m_NewCode; }
        }
        //----------------------------------------------
        public bool IsNewAdded
        {
            set { m_IsNewAdded = value; }
            get { return m_IsNewAdded; }
        }
        //----------------------------------------------
        public bool IsDeleted
        {
            set { m_IsDeleted = value; }
            get { return m_IsDeleted; }
        }
        //----------------------------------------------

        public string CallLanguage
        {
            set { m_CallerLanguage= value; }
            get { return m_CallerLanguage; }
        }
		//----------------------------------------------
        /// <summary>
        /// 複製物件
        /// </summary>
        public CFactoryArea Copy()
        {
            // Built through the default constructor, so the copy has IsNewAdded true and IsDeleted
            // false whatever the source's flags, and CallLanguage is not carried over; saving the
            // copy sends NEW.
            CFactoryArea obj = new CFactoryArea();
			obj.AreaID = m_AreaID;
			obj.CName = m_CName;
			obj.EName = m_EName;
			obj.CountryCode = m_CountryCode;
			obj.State = m_State;
			obj.Address = m_Address;
			obj.Note = m_Note;
			obj.LUpBy = m_LUpBy;
			obj.LUpDt = m_LUpDt;
			obj.NewCode = NewCode;
			
            return obj;
        }

        //----------------------------------------------
        /// <summary>
        /// 是否存在
        /// </summary>
        public static bool Exists(string pKey)
        {
            // Answers true when the ONE-mode select returns at least one row; the row's columns
            // are never read.
            IDataReader dr = null;
            bool lbRet = false;
            CDAL loDAL = new CDAL();
            // The key goes through CUtility.ToSQL before the call, as in Load.
            pKey = CUtility.ToSQL(pKey, "STRING");
            try
            {
                loDAL.CmdType = CmdType.StoredProcedure;
                dr = loDAL.ExecReader("BFactoryAreaSelDel_sp",
						"'zh-tw'", "'ONE'", pKey);
                if (dr.Read())
                {
                    lbRet = true;
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ClassName + ":Error occurred.-->" + ex.Message);
            }
            finally
            {
                // Runs on success and on failure, so neither the reader nor the connection
                // outlives the call.
                if (dr != null)
                {
                    if (!dr.IsClosed) dr.Close();
                    dr.Dispose();
                }
                loDAL.CloseConn();
            }
            return lbRet;
        }

        //------------------------------------------------
        public bool Load(string pKey)
        {
            // Returns true or throws; there is no path that returns false.
            IDataReader dr = null;
            bool lbRet = false;
            CDAL loDAL = new CDAL();
            pKey = CUtility.ToSQL(pKey, "STRING");
            try
            {
                loDAL.CmdType = CmdType.StoredProcedure;
                dr = loDAL.ExecReader("BFactoryAreaSelDel_sp",
						"'zh-tw'", "'ONE'", pKey);
                // Only the first row is used; any further rows are ignored.
                if (dr.Read())
                {
                    DataFromSource(dr);
                    lbRet = true;
                }
                else
                {
                    // Caught by the catch below and wrapped again, so the caller sees
                    // "CFactoryArea:Error occurred.-->CFactoryArea.Load:Not found:" followed by
                    // the converted key.
                    throw new System.Exception(ClassName + ".Load:Not found:" + pKey);
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ClassName + ":Error occurred.-->" + ex.Message);
            }
            finally
            {
                if (dr != null)
                {
                    if (!dr.IsClosed) dr.Close();
                    dr.Dispose();
                }
                loDAL.CloseConn();
            }
            return lbRet;
        }

        /// <summary>
        /// Index and size go to the procedure unchanged, which decides what a page holds; no rows
        /// gives an empty collection, not null.
        /// </summary>
        public static CFactoryAreas LoadPage(int pnPageIndex, int pnPageSize)
        {
            CFactoryArea loObj;
            CFactoryAreas loObjs = null;
            IDataReader dr = null;
            CDAL loDAL = new CDAL();
            try
            {
                loObjs = new CFactoryAreas();
                loDAL.CmdType = CmdType.StoredProcedure;
                dr = loDAL.ExecReader("BFactoryAreaSelDel_sp",
                    "'zh-tw'", "'PAGE'", pnPageIndex, pnPageSize);

                while (dr.Read())
                {
                    // A fresh object per row, marked by DataFromSource as existing, so saving it
                    // later sends EDIT or DELETE.
                    loObj = new CFactoryArea();
                    loObj.DataFromSource(dr);
                    loObjs.Add(loObj);
                    loObj = null;
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(CFactoryArea.ClassName + ".LoadPage:" + ex.Message);
            }
            finally
            {
                if (dr != null)
                {
                    if (!dr.IsClosed) dr.Close();
                    dr.Dispose();
                }
                loDAL.CloseConn();
            }
            return loObjs;
        }

        /// <summary>
        /// Runs the caller's text as a plain command; its result must have every column
        /// DataFromSource reads, or reading the first row fails and is rethrown with the LoadBySql
        /// prefix.
        /// </summary>
        public static CFactoryAreas LoadBySql(string psSql)
        {
            CFactoryArea loObj;
            CFactoryAreas loObjs = null;
            IDataReader dr = null;
            CDAL loDAL = new CDAL();
            try
            {
                loObjs = new CFactoryAreas();
                loDAL.CmdType = CmdType.Text;
                dr = loDAL.ExecReader(psSql);

                while (dr.Read())
                {
                    loObj = new CFactoryArea();
                    loObj.DataFromSource(dr);
                    loObjs.Add(loObj);
                    loObj = null;
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ClassName + ".LoadBySql:" + ex.Message);
            }
            finally
            {
                if (dr != null)
                {
                    if (!dr.IsClosed) dr.Close();
                    dr.Dispose();
                }
                loDAL.CloseConn();
            }
            return loObjs;
        }

        /// <summary>
        /// Same loop as LoadPage, with ALL mode and no paging arguments.
        /// </summary>
        public static CFactoryAreas LoadAll()
        {
            CFactoryArea loObj;
            CFactoryAreas loObjs = null;
            IDataReader dr = null;
            CDAL loDAL = new CDAL();
            try
            {
                loObjs = new CFactoryAreas();
                loDAL.CmdType = CmdType.StoredProcedure;
                dr = loDAL.ExecReader("BFactoryAreaSelDel_sp",
                    "'zh-tw'", "'ALL'");

                while (dr.Read())
                {
                    loObj = new CFactoryArea();
                    loObj.DataFromSource(dr);
                    loObjs.Add(loObj);
                    loObj = null;
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(CFactoryArea.ClassName + ".LoadAll:" + ex.Message);
            }
            finally
            {
                if (dr != null)
                {
                    if (!dr.IsClosed) dr.Close();
                    dr.Dispose();
                }
                loDAL.CloseConn();
            }
            return loObjs;
        }


        //------------------------------------------------
        public bool Save(CDAL poDAL)
        {
            string ls_Op = "";
            // Checked before any database work, so an empty key never reaches the procedures.
            if (m_AreaID.Length == 0)
            {
                throw new System.Exception(ClassName + ".Save:AreaID can not be empty.");
            }
            if (IsNewAdded)
            {
                // New and deleted means the record was never stored, so nothing is sent and no
                // connection is opened.
                if (IsDeleted) return true;
                ls_Op = "NEW";
            }
            else
            {
                if (IsDeleted) ls_Op = "DELETE";
                else ls_Op = "EDIT";
            }
            CDAL loDAL;
            // A caller-supplied CDAL lets several saves share one connection; the caller owns it
            // and Save never closes it.
            if (poDAL == null)
            {
                loDAL = new CDAL();
            }
            else
            {
                loDAL = poDAL;
            }
            try
            {
                if (ls_Op == "DELETE")
                {
                    // Deletion sends only the key; the other fields are not sent.
                    loDAL.CmdType = CmdType.StoredProcedure;
                    loDAL.ExecNonQuery("BFactoryAreaSelDel_sp",
						"'zh-tw'", "'DELETE'", CUtility.ToSQL(m_AreaID, "STRING"));
                }
                else
                {
                    loDAL.CmdType = CmdType.StoredProcedure;
                    // Arguments are positional, so their order must match the procedure; ls_Op is
                    // NEW or EDIT here.
                    loDAL.ExecNonQuery("BFactoryAreaNewEdt_sp",
						"'zh-tw'", ls_Op, CUtility.ToSQL(m_AreaID, "STRING"), "N"+CUtility.ToSQL(m_CName, "STRING"), CUtility.ToSQL(m_EName, "STRING"),
						CUtility.ToSQL(m_CountryCode, "STRING"), "N"+CUtility.ToSQL(m_State, "STRING"), "N"+CUtility.ToSQL(m_Address, "STRING"), "N"+CUtility.ToSQL(m_Note, "STRING"),
						CUtility.ToSQL(m_LUpBy, "STRING"), CUtility.ToSQL(m_LUpDt, "DATE"), CUtility.ToSQL(m_NewCode, "STRING"));
                }
                // Only a CDAL created here is closed; a borrowed one stays open for the caller.
                if (poDAL == null)
                {
                    loDAL.CloseConn();
                }
                // The flags are left as they were, so a second Save on a new object sends NEW
                // again.
                return true;
            }
            catch (System.Exception ex)
            {
                // Closes the locally created connection before rethrowing, so a failed save does
                // not leave it open.
                if (poDAL == null)
                {
                    loDAL.CloseConn();
                }
                throw new System.Exception(ClassName + ".Save:" + ex.Message);
            }
        }
        //------------------------------------------------
        public bool Delete(string psLUpBy)
        {
            // Ignores IsNewAdded and IsDeleted and deletes straight away, also sending psLUpBy,
            // unlike the DELETE path in Save.
            if (m_AreaID.Length == 0)
                throw new System.Exception(ClassName + ".Delete:AreaID can not be empty.");
            CDAL loDAL = new CDAL();

            try
            {
                loDAL.CmdType = CmdType.StoredProcedure;
                loDAL.ExecNonQuery("BFactoryAreaSelDel_sp",
						"'zh-tw'", "'DELETE'", CUtility.ToSQL(m_AreaID, "STRING"), CUtility.ToSQL(psLUpBy, "STRING"));

            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ClassName + ".Delete:" + ex.Message);
            }
            finally
            {
                loDAL.CloseConn();
            }
            return true;
        }
        //------------------------------------------------
        public static bool Delete(string psLUpBy, string psKey)
        {
            // The length check sits outside the try, so a null key raises NullReferenceException
            // without the class-name prefix.
            if (psKey.Length == 0)
                throw new System.Exception(ClassName + ".Delete:AreaID can not be empty.");
            CDAL loDAL = new CDAL();
            try
            {
                // Same deletion as the instance method, for callers holding only a key.
                psKey = CUtility.ToSQL(psKey, "STRING");
                loDAL.CmdType = CmdType.StoredProcedure;
                loDAL.ExecNonQuery("BFactoryAreaSelDel_sp",
						"'zh-tw'", "'DELETE'", psKey, CUtility.ToSQL(psLUpBy, "STRING"));

            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ClassName + ".Delete:" + ex.Message);
            }
            finally
            {
                loDAL.CloseConn();
            }
            return true;
        }

        //------------------------------------------------
        private void SetDefaultValue()
        {
            // m_LUpDt stays at DateTime.MinValue and m_CallerLanguage stays null.
            m_IsNewAdded = true;
            m_IsDeleted = false;
            m_AreaID = "";
            m_CName = "";
            m_EName = "";
            m_CountryCode = "";
            m_State = "";
            m_Address = "";
            m_Note = "";
            m_LUpBy = "";
            m_NewCode = "";
        }
        //------------------------------------------------
        public void DataFromSource(IDataReader pdr)
        {
            // Marks the instance as already stored, so Save chooses between EDIT and DELETE.
            m_IsNewAdded =  false;
            m_IsDeleted = false;
            // DBNull becomes an empty string, so loaded string fields are never null.
            m_AreaID =  System.Convert.ToString(pdr["AreaID"] != System.DBNull.Value ? pdr["AreaID"]:string.Empty);
            m_CName =  System.Convert.ToString(pdr["CName"] != System.DBNull.Value ? pdr["CName"]:string.Empty);
            m_EName =  System.Convert.ToString(pdr["EName"] != System.DBNull.Value ? pdr["EName"]:string.Empty);
            m_CountryCode =  System.Convert.ToString(pdr["CountryCode"] != System.DBNull.Value ? pdr["CountryCode"]:string.Empty);
            m_State =  System.Convert.ToString(pdr["State"] != System.DBNull.Value ? pdr["State"]:string.Empty);
            m_Address =  System.Convert.ToString(pdr["Address"] != System.DBNull.Value ? pdr["Address"]:string.Empty);
            m_Note =  System.Convert.ToString(pdr["Note"] != System.DBNull.Value ? pdr["Note"]:string.Empty);
            m_LUpBy =  System.Convert.ToString(pdr["LUpBy"] != System.DBNull.Value ? pdr["LUpBy"]:string.Empty);
            // For DBNull, Convert.ToDateTime(null) gives DateTime.MinValue rather than throwing.
            m_LUpDt =  System.Convert.ToDateTime(pdr["LUpDt"] != System.DBNull.Value ? pdr["LUpDt"]:null);
            // NewCode starts equal to the loaded key, so a plain edit sends matching old and new
            // codes.
            NewCode = m_AreaID; ;
        }
		private string m_AreaID;
		private string m_CName;
		private string m_EName;
		private string m_CountryCode;
		private string m_State;
		private string m_Address;
		private string m_Note;
		private string m_LUpBy;
		private System.DateTime m_LUpDt;
		private string m_NewCode;
		private bool m_IsNewAdded;
		private bool m_IsDeleted;
        private string m_CallerLanguage;

	}
}
