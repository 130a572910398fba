/*
 * Models one employee row and moves it between memory and the database through CDAL, mostly by
 * calling BEmployeeSelDel_sp with a mode string such as ONE, ALL, PAGE, EXISTS or DELETE. Read
 * paths fill instances through DataFromSource, which marks them as existing records. A fresh
 * object starts from SetDefaultValue marked as new, and Save reads the IsNewAdded and IsDeleted
 * flags to choose NEW, EDIT or DELETE. Passwords are kept as a salted PBKDF2 hash made by the
 * Password setter and rechecked by CheckLogin with the stored salt. Static helpers open their own
 * CDAL per call; only Save can reuse one a caller passes in.
 */
namespace Org {
    using System;
    using System.Data;
    using SecWiboDal;
    using System.Security.Cryptography;

    /// <summary>
    /// Fields mirror the columns DataFromSource reads and the arguments Save sends. Save and Delete
    /// read m_EmployeeID.Length, so EmployeeID must never be assigned null through its property, or
    /// those calls throw NullReferenceException before any database work.
    /// </summary>
    public class CEmployee {
        /// <summary>
        /// Numeric key used by Load(int) and returned by GetUserID; it is 0 when the column is null
        /// and is not among the values Save sends.
        /// </summary>
        private int m_UserID;
        private string m_EmployeeID;
        private string m_DeptID;
        private string m_CDeptName;
        private string m_EDeptName;
        private string m_CLastName;
        private string m_CFirstName;
        private string m_EFirstName;
        private string m_EMidName;
        private string m_ELastName;
        /// <summary>
        /// Sex, IsExpatriate, Status and Absent share one rule: DataFromSource reads them with
        /// Convert.ToBoolean, treating a null column as false, and Save sends each through
        /// CUtility.BoolToInt.
        /// </summary>
        private bool m_Sex;
        private string m_PositionID;
        private string m_CPositionName;
        private string m_EPositionName;
        private string m_GradeID;
        private string m_CGradeName;
        private string m_EGradeName;
        /// <summary>
        /// Sent by Save as a raw integer rather than through ToSQL, and read as 0 when the column
        /// is null.
        /// </summary>
        private int m_PositionSeriesID;
        private string m_PSName;
        private string m_AssistantID;
        /// <summary>
        /// Birthday, InDate and LUpDt are DateTime.MinValue on a fresh object, because
        /// SetDefaultValue does not touch them, and also after loading a row whose column is null.
        /// </summary>
        private DateTime m_Birthday;
        private string m_ProvinceID;
        private string m_County;
        private string m_MarriageStatus;
        private string m_EducationDegree;
        private DateTime m_InDate;
        private bool m_Status;
        private bool m_IsExpatriate;
        private string m_Nationality;
        private string m_EMail;
        private string m_Telephone;
        private string m_Mobile;
        private string m_Fax;
        private bool m_Absent;
        /// <summary>
        /// Holds the stored hash text, the Base64 salt, a colon, then the Base64 hash, or an empty
        /// string. The Password setter is the only member that hashes, so anything written straight
        /// into m_Password is kept exactly as given.
        /// </summary>
        private string m_Password;
        private string m_Note;
        /// <summary>
        /// Sent by Save as a raw integer, like PositionSeriesID; 0 when the column is null.
        /// </summary>
        private int m_SiteID;
        private string m_SiteName;
        private string m_Reserve1;
        private string m_Reserve2;
        private string m_Reserve3;
        private string m_Reserve4;
        private string m_Reserve5;
        private string m_LUpBy;
        private DateTime m_LUpDt;
        /// <summary>
        /// DataFromSource copies the loaded EmployeeID into it, and Save sends it as the last
        /// BEmployeeNewEdt_sp argument. After loading, the two are independent, so changing
        /// EmployeeID does not change NewCode.
        /// </summary>
        private string m_NewCode;
        /// <summary>Get/Set</summary>
        public int UserID { 
            get { return m_UserID; }
            set { m_UserID = value; }
        }
        /// <summary>Get/Set</summary>
        public string EmployeeID { 
            get { return m_EmployeeID; }
            set { m_EmployeeID = value; }
        }
        /// <summary>Get/Set</summary>
        public string DeptID { 
            get { return m_DeptID; }
            set { m_DeptID = value; }
        }
        /// <summary>Get/Set</summary>
        public string CDeptName { 
            get { return m_CDeptName; }
            set { m_CDeptName = value; }
        }
        /// <summary>Get/Set</summary>
        public string EDeptName { 
            get { return m_EDeptName; }
            set { m_EDeptName = value; }
        }
        /// <summary>Get/Set</summary>
        public string CLastName { 
            get { return m_CLastName; }
            set { m_CLastName = value; }
        }
        /// <summary>Get/Set</summary>
        public string CFirstName { 
            get { return m_CFirstName; }
            set { m_CFirstName = value; }
        }
        /// <summary>Get/Set</summary>
        public string EFirstName { 
            get { return m_EFirstName; }
            set { m_EFirstName = value; }
        }
        /// <summary>Get/Set</summary>
        public string EMidName { 
            get { return m_EMidName; }
            set { m_EMidName = value; }
        }
        /// <summary>Get/Set</summary>
        public string ELastName { 
            get { return m_ELastName; }
            set { m_ELastName = value; }
        }
        /// <summary>Get/Set</summary>
        public bool Sex { 
            get { return m_Sex; }
            set { m_Sex = value; }
        }
        /// <summary>Get/Set</summary>
        public string PositionID { 
            get { return m_PositionID; }
            set { m_PositionID = value; }
        }
        /// <summary>Get/Set</summary>
        public string CPositionName { 
            get { return m_CPositionName; }
            set { m_CPositionName = value; }
        }
        /// <summary>Get/Set</summary>
        public string EPositionName {
            get { return m_EPositionName; }
            set { m_EPositionName = value; }
        }
        /// <summary>Get/Set</summary>
        public string GradeID { 
            get { return m_GradeID; }
            set { m_GradeID = value; }
        }
        /// <summary>Get/Set</summary>
        public string CGradeName { 
            get { return m_CGradeName; }
            set { m_CGradeName = value; }
        }
        /// <summary>Get/Set</summary>
        public string EGradeName {
            get { return m_EGradeName; }
            set { m_EGradeName = value; }
        }
        /// <summary>Get/Set</summary>
        public int PositionSeriesID { 
            get { return m_PositionSeriesID; }
            set { m_PositionSeriesID = value; }
        }
        /// <summary>Get/Set</summary>
        public string PSName { 
            get { return m_PSName; }
            set { m_PSName = value; }
        }
        /// <summary>Get/Set</summary>
        public string AssistantID { 
            get { return m_AssistantID; }
            set { m_AssistantID = value; }
        }
        /// <summary>Get/Set</summary>
        public DateTime Birthday { 
            get { return m_Birthday; }
            set { m_Birthday = value; }
        }
        /// <summary>Get/Set</summary>
        public string ProvinceID { 
            get { return m_ProvinceID; }
            set { m_ProvinceID = value; }
        }
        /// <summary>Get/Set</summary>
        public string County { 
            get { return m_County; }
            set { m_County = value; }
        }
        /// <summary>Get/Set</summary>
        public string MarriageStatus { 
            get { return m_MarriageStatus; }
            set { m_MarriageStatus = value; }
        }
        /// <summary>Get/Set</summary>
        public string EducationDegree { 
            get { return m_EducationDegree; }
            set { m_EducationDegree = value; }
        }
        /// <summary>Get/Set</summary>
        public DateTime InDate { 
            get { return m_InDate; }
            set { m_InDate = value; }
        }
        /// <summary>Get/Set</summary>
        public bool Status { 
            get { return m_Status; }
            set { m_Status = value; }
        }
        /// <summary>Get/Set</summary>
        public bool IsExpatriate { 
            get { return m_IsExpatriate; }
            set { m_IsExpatriate = value; }
        }
        /// <summary>Get/Set</summary>
        public string Nationality { 
            get { return m_Nationality; }
            set { m_Nationality = value; }
        }
        /// <summary>Get/Set</summary>
        public string EMail { 
            get { return m_EMail; }
            set { m_EMail = value; }
        }
        public string Telephone { 
            get { return m_Telephone; }
            set { m_Telephone = value; }
        }
        public string Mobile { 
            get { return m_Mobile; }
            set { m_Mobile = value; }
        }
        /// <summary>Get/Set</summary>
        public string Fax { 
            get { return m_Fax; }
            set { m_Fax = value; }
        }
        /// <summary>Get/Set</summary>
        public bool Absent { 
            get { return m_Absent; }
            set { m_Absent = value; }
        }
        /// <summary>Get: the stored salted hash. Set: a plain password, kept as its salted hash.</summary>
        public string Password { 
            get { return m_Password; }
            // Null or empty values are stored unchanged, so no hash is made for them. Any other
            // value gets a fresh 16-byte random salt on every set, so the same password set twice
            // yields two different stored strings. CheckLogin therefore rehashes with the salt
            // read back from storage instead of comparing against a new hash. The getter returns
            // m_Password as stored, not the text that was assigned.
            set { m_Password = string.IsNullOrEmpty(value) ? value : HashPassword(value, RandomNumberGenerator.GetBytes(16)); }
        }
        /// <summary>Get/Set</summary>
        public string Note { 
            get { return m_Note; }
            set { m_Note = value; }
        }
        /// <summary>Get/Set</summary>
        public int SiteID { 
            get { return m_SiteID; }
            set { m_SiteID = value; }
        }
        /// <summary>Get/Set</summary>
        public string SiteName { 
            get { return m_SiteName; }
            set { m_SiteName = value; }
        }
        /// <summary>Get/Set</summary>
        public string Reserve1 { 
            get { return m_Reserve1; }
            set { m_Reserve1 = value; }
        }
        /// <summary>Get/Set</summary>
        public string Reserve2 { 
            get { return m_Reserve2; }
            set { m_Reserve2 = value; }
        }
        /// <summary>Get/Set</summary>
        public string Reserve3 { 
            get { return m_Reserve3; }
            set { m_Reserve3 = value; }
        }
        /// <summary>Get/Set</summary>
        public string Reserve4 { 
            get { return m_Reserve4; }
            set { m_Reserve4 = value; }
        }
        /// <summary>Get/Set</summary>
        public string Reserve5 { 
            get { return m_Reserve5; }
            set { m_Reserve5 = value; }
        }
        /// <summary>Get/Set</summary>
        public string LUpBy { 
            get { return m_LUpBy; }
            set { m_LUpBy = value; }
        }
        /// <summary>Get/Set</summary>
        public DateTime LUpDt { 
            get { return m_LUpDt; }
            set { m_LUpDt = value; }
        }
        public string NewCode { 
            get { return m_NewCode; }
            set { m_NewCode = value; }
        }
        /// <summary>
        /// True after SetDefaultValue and false after DataFromSource. Save combines it with
        /// m_IsDeleted to decide which command to send.
        /// </summary>
        private bool m_IsNewAdded;
        /// <summary>
        /// Set by callers to request deletion. Save only sends DELETE when the record is not new; a
        /// new and deleted object is skipped.
        /// </summary>
        private bool m_IsDeleted;

        public bool IsNewAdded {
            get { return m_IsNewAdded; }
            set { m_IsNewAdded = value; }
        }
        public bool IsDeleted {
            get { return m_IsDeleted; }
            set { m_IsDeleted = value; }
        }

        /// <summary>
        /// Prefix of the wrapped exception messages, which read as CEmployee, the method name and
        /// then the inner message.
        /// </summary>
        public static readonly string ClassName = "CEmployee";

        private string m_CallerLanguage;

        public string CallerLanguage {
            get { return m_CallerLanguage; }
            set { m_CallerLanguage = value; }
        }



        /// <summary>
        /// Starts a new record: string fields empty, flags set to new and not deleted, numbers,
        /// booleans and dates left at their type defaults.
        /// </summary>
        public CEmployee() {
            SetDefaultValue();
        }

        /// <summary>
        /// Loads by EmployeeID at once. When no row matches, nothing signals it here: the object
        /// keeps its defaults and IsNewAdded stays true, so a later Save would send NEW. Several
        /// static helpers call Exists first and return an empty string when it fails. Database
        /// errors reach the caller as Load's wrapped exception.
        /// </summary>
        public CEmployee(string psKey) {
            SetDefaultValue();
            Load(psKey);
        }

        /*Copy()*/
        public CEmployee Copy() {
            // Builds a separate object field by field through the public setters, so later changes
            // to one do not affect the other. CallerLanguage is not copied and stays null on the
            // copy.
            CEmployee loEmp = new CEmployee();
            loEmp.UserID = m_UserID;
            loEmp.EmployeeID = m_EmployeeID;
            loEmp.DeptID = m_DeptID;
            loEmp.CDeptName = m_CDeptName;
            loEmp.EDeptName = m_EDeptName;
            loEmp.CLastName = m_CLastName;
            loEmp.CFirstName = m_CFirstName;
            loEmp.EFirstName = m_EFirstName;
            loEmp.EMidName = m_EMidName;
            loEmp.ELastName = m_ELastName;
            loEmp.Sex = m_Sex;
            loEmp.PositionID = m_PositionID;
            loEmp.CPositionName = m_CPositionName;
            loEmp.EPositionName = m_EPositionName;
            loEmp.GradeID = m_GradeID;
            loEmp.CGradeName = m_CGradeName;
            loEmp.EGradeName = m_EGradeName;
            loEmp.PositionSeriesID = m_PositionSeriesID;
            loEmp.PSName = m_PSName;
            loEmp.AssistantID = m_AssistantID;
            loEmp.Birthday = m_Birthday;
            loEmp.ProvinceID = m_ProvinceID;
            loEmp.County = m_County;
            loEmp.MarriageStatus = m_MarriageStatus;
            loEmp.EducationDegree = m_EducationDegree;
            loEmp.InDate = m_InDate;
            loEmp.Status = m_Status;
            loEmp.IsExpatriate = m_IsExpatriate;
            loEmp.Nationality = m_Nationality;
            loEmp.EMail = m_EMail;
            loEmp.Telephone = m_Telephone;
            loEmp.Mobile = m_Mobile;
            loEmp.Fax = m_Fax;
            loEmp.Absent = m_Absent;
            // The hash is copied straight into the field; going through the Password setter would
            // treat the stored hash as a plain password and hash it again.
            loEmp.m_Password = m_Password;
            loEmp.Note = m_Note;
            loEmp.SiteID = m_SiteID;
            loEmp.SiteName = m_SiteName;
            loEmp.Reserve1 = m_Reserve1;
            loEmp.Reserve2 = m_Reserve2;
            loEmp.Reserve3 = m_Reserve3;
            loEmp.Reserve4 = m_Reserve4;
            loEmp.Reserve5 = m_Reserve5;
            loEmp.LUpBy = m_LUpBy;
            loEmp.LUpDt = m_LUpDt;
            // NewCode and both flags are copied too, so Save on the copy takes the same NEW, EDIT
            // or DELETE path as the original would.
            loEmp.NewCode = NewCode;
            loEmp.IsNewAdded = IsNewAdded;
            loEmp.IsDeleted = IsDeleted;
            return loEmp;
        }

        /*Permission(Key)*/
        public static bool Exists(string psKey) {
            // Asks BEmployeeSelDel_sp in EXISTS mode for a scalar and turns it into a bool with
            // Convert.ToBoolean. A null result gives false, and a numeric result is true for any
            // non-zero value. A text value other than True or False makes Convert throw, which the
            // catch block rewraps. The connection is closed in finally.
            object oRetCheck = null;
            bool lbRetVal = false;
            CDAL oDAL = null;

            try {
                oDAL = new CDAL();
                oDAL.CmdType = CmdType.StoredProcedure;
                oRetCheck = oDAL.ExecScalar("BEmployeeSelDel_sp"
                    , "'zh-tw'"
                    , "'EXISTS'"
                    , CUtility.Quote(psKey));

                if (Convert.ToBoolean(oRetCheck) == true) lbRetVal = true;
                else lbRetVal = false;
            }
            catch (System.Exception err) {
                throw new Exception(CEmployee.ClassName + ".Exists:Error occurred.-->" + err.Message);
            }
            finally {
                oDAL.CloseConn();
            }
            return lbRetVal;
        }

        /*Permission(Key)*/
        public static bool ExistsFE(string psKey) {
            // Same flow as Exists but with the EXISTS_FE mode, so which rows count is decided by
            // the procedure. Its wrapped errors carry the CEmployee.Exists prefix as well.
            object oRetCheck = null;
            bool lbRetVal = false;
            CDAL oDAL = null;

            try {
                oDAL = new CDAL();
                oDAL.CmdType = CmdType.StoredProcedure;
                oRetCheck = oDAL.ExecScalar("BEmployeeSelDel_sp"
                    , "'zh-tw'"
                    , "'EXISTS_FE'"
                    , CUtility.Quote(psKey));

                if (Convert.ToBoolean(oRetCheck) == true) lbRetVal = true;
                else lbRetVal = false;
            }
            catch (System.Exception err) {
                throw new Exception(CEmployee.ClassName + ".Exists:Error occurred.-->" + err.Message);
            }
            finally {
                oDAL.CloseConn();
            }
            return lbRetVal;
        }
        /// <summary>Get data from database table by user ID.
        /// </summary>
        /// <param name="UserID">The [UserID] of the table [BEmployee] value.</param>
        /// <returns>Return true if get the corresponding data; otherwise, return false.</returns>
        public bool Load(int UserID) {
            // Looks the row up by numeric UserID through mode ONE2, passing the number converted
            // to a string and quoted. Only the first row is read. When there is none, the method
            // returns false and leaves every field as it was. It does not accept a caller's CDAL,
            // so each call opens and closes its own connection.
            IDataReader loDataReader = null;
            bool lbRet = false;
            CDAL pDAL = new CDAL();

            try {		// One database connecting if pDAL == null
                // Connecting a [CDAL] class for accessing database.
                pDAL.CmdType = CmdType.StoredProcedure;
                loDataReader = pDAL.ExecReader("BEmployeeSelDel_sp"
                    , "'zh-tw'"
                    , "'ONE2'"
                    , CUtility.Quote(Convert.ToString(UserID)));

                // Get the data from database
                if (loDataReader.Read()) {
                    //Get the result from the [IDataReader] object that [ExecuteReader()].
                    DataFromSource(loDataReader);
                    lbRet = true;
                }
                else {
                    lbRet = false;
                }
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".Load:Error occurred.-->" + err.Message);
            }
            finally {		// Close the opened DataReader and connecting.
                // The reader is closed and disposed before CloseConn so the connection is not
                // released while a reader is still open on it. If ExecReader threw, the reader is
                // still null and this step is skipped.
                if (loDataReader != null) {
                    if (loDataReader.IsClosed != true) loDataReader.Close();
                    loDataReader.Dispose();
                }										// One database connecting if pDAL == null
                pDAL.CloseConn();						// One database connecting if pDAL != null
            }
            return lbRet;
        }

        /// <summary>Get data from database table by employee ID.
        /// </summary>
        /// <param name="pKey">The [EmployeeID] of the table [BEmployee] value.</param>
        /// <returns>Return true if get the corresponding data; otherwise, return false.</returns>
        public bool Load(string pKey) {
            // Same flow as Load(int) but keyed by EmployeeID through mode ONE. The
            // CEmployee(string) constructor, GetUserID and CheckUserExist all rely on it. A
            // successful read runs DataFromSource, which clears IsNewAdded, so the object will
            // later save as EDIT unless it is marked deleted.
            IDataReader loDataReader = null;
            bool lbRet = false;
            CDAL pDAL = new CDAL();

            try {		// One database connecting if pDAL == null
                // Connecting a [CDAL] class for accessing database.
                pDAL.CmdType = CmdType.StoredProcedure;
                loDataReader = pDAL.ExecReader("BEmployeeSelDel_sp"
                    , "'zh-tw'"
                    , "'ONE'"
                    , CUtility.Quote(pKey));

                // Get the data from database
                if (loDataReader.Read()) {
                    //Get the result from the [IDataReader] object that [ExecuteReader()].
                    DataFromSource(loDataReader);
                    lbRet = true;
                }
                else {
                    lbRet = false;
                }
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".Load:Error occurred.-->" + err.Message);
            }
            finally {		// Close the opened DataReader and connecting.
                if (loDataReader != null) {
                    if (loDataReader.IsClosed != true) loDataReader.Close();
                    loDataReader.Dispose();
                }										// One database connecting if pDAL == null
                pDAL.CloseConn();						// One database connecting if pDAL != null
            }
            return lbRet;
        }

        /// <summary>
        /// Runs mode PAGE with the page index and size passed as plain integers and builds one
        /// CEmployee per returned row. How an index maps to rows is decided by the procedure. The
        /// collection is created before the query, so an empty page returns an empty collection,
        /// not null.
        /// </summary>
        public static CEmployees LoadPage(int pnPageIndex, int pnPageSize) {
            // Load all of the process.
            // One record is generated by datareader cursor.
            CEmployee loSingle = null;		// The value of (CEmployee) class 
            CEmployees loArray = null;	// The CEmployees collection for return.
            IDataReader loDataReader = null;
            CDAL pDAL = new CDAL();

            try {		// One database connecting if pDAL == null
                loArray = new CEmployees();

                pDAL.CmdType = CmdType.StoredProcedure;
                loDataReader = pDAL.ExecReader("BEmployeeSelDel_sp"
                                                , "'zh-tw'"
                                                , "'PAGE'"
                                                , pnPageIndex
                                                , pnPageSize);

                while (loDataReader.Read()) {
                    loSingle = new CEmployee();
                    loSingle.DataFromSource(loDataReader);	// Trans data source to Class
                    loArray.Add(loSingle);
                    loSingle = null;		// Remove loSingle
                }
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".LoadPage:" + err.Message);
            }
            finally {		// Close the opened DataReader and connecting.
                if (loDataReader != null) {
                    // SQl DataReader is closed.
                    if (loDataReader.IsClosed != true) loDataReader.Close();
                    loDataReader.Dispose();
                }
                pDAL.CloseConn();			// One database connecting if pDAL != null
            }
            return loArray;
        }

        /// <summary>
        /// Mode PAGE_FE variant of LoadPage with the same reading loop; its wrapped errors carry
        /// the LoadPage prefix.
        /// </summary>
        public static CEmployees LoadPageFE(int pnPageIndex, int pnPageSize) {
            // Load all of the process.
            // One record is generated by datareader cursor.
            CEmployee loSingle = null;		// The value of (CEmployee) class 
            CEmployees loArray = null;	// The CEmployees collection for return.
            IDataReader loDataReader = null;
            CDAL pDAL = new CDAL();

            try {		// One database connecting if pDAL == null
                loArray = new CEmployees();

                pDAL.CmdType = CmdType.StoredProcedure;
                loDataReader = pDAL.ExecReader("BEmployeeSelDel_sp"
                                                , "'zh-tw'"
                                                , "'PAGE_FE'"
                                                , pnPageIndex
                                                , pnPageSize);

                while (loDataReader.Read()) {
                    loSingle = new CEmployee();
                    loSingle.DataFromSource(loDataReader);	// Trans data source to Class
                    loArray.Add(loSingle);
                    loSingle = null;		// Remove loSingle
                }
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".LoadPage:" + err.Message);
            }
            finally {		// Close the opened DataReader and connecting.
                if (loDataReader != null) {
                    // SQl DataReader is closed.
                    if (loDataReader.IsClosed != true) loDataReader.Close();
                    loDataReader.Dispose();
                }
                pDAL.CloseConn();			// One database connecting if pDAL != null
            }
            return loArray;
        }

        /// <summary>
        /// Runs the caller's SQL text exactly as given and maps each row through DataFromSource.
        /// Any values placed in it must already be escaped by the caller, for example with the
        /// quote doubling EscapeSql uses. The query must return every column DataFromSource reads,
        /// or reading the first row fails and is rewrapped with the LoadBySql prefix.
        /// </summary>
        public static CEmployees LoadBySql(string psSql) {
            // Load all of the process.
            // One record is generated by datareader cursor.
            CEmployee loSingle = null;		// The value of (CEmployee) class 
            CEmployees loArray = null;	// The CEmployees collection for return.
            IDataReader loDataReader = null;
            CDAL pDAL = new CDAL();

            try {		// One database connecting if pDAL == null
                loArray = new CEmployees();

                pDAL.CmdType = CmdType.Text;
                loDataReader = pDAL.ExecReader(psSql);

                while (loDataReader.Read()) {
                    loSingle = new CEmployee();
                    loSingle.DataFromSource(loDataReader);	// Trans data source to Class
                    loArray.Add(loSingle);
                    loSingle = null;		// Remove loSingle
                }
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".LoadBySql:" + err.Message);
            }
            finally {		// Close the opened DataReader and connecting.
                if (loDataReader != null) {
                    // SQl DataReader is closed.
                    if (loDataReader.IsClosed != true) loDataReader.Close();
                    loDataReader.Dispose();
                }
                pDAL.CloseConn();			// One database connecting if pDAL != null
            }
            return loArray;
        }

        /// <summary>
        /// Mode ALL with no key: every row the procedure returns becomes a CEmployee, and all of
        /// them are held in memory at once.
        /// </summary>
        public static CEmployees LoadAll() {
            // Load all of the process.
            // One record is generated by datareader cursor.
            CEmployee loSingle = null;		// The value of (CEmployee) class 
            CEmployees loArray = null;	// The CEmployees collection for return.
            IDataReader loDataReader = null;
            CDAL pDAL = new CDAL();

            try {		// One database connecting if pDAL == null
                loArray = new CEmployees();

                pDAL.CmdType = CmdType.StoredProcedure;
                loDataReader = pDAL.ExecReader("BEmployeeSelDel_sp"
                                                , "'zh-tw'"
                                                , "'ALL'");

                while (loDataReader.Read()) {
                    loSingle = new CEmployee();
                    loSingle.DataFromSource(loDataReader);	// Trans data source to Class
                    loArray.Add(loSingle);
                    loSingle = null;		// Remove loSingle
                }
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".LoadAll:" + err.Message);
            }
            finally {		// Close the opened DataReader and connecting.
                if (loDataReader != null) {
                    // SQl DataReader is closed.
                    if (loDataReader.IsClosed != true) loDataReader.Close();
                    loDataReader.Dispose();
                }
                pDAL.CloseConn();			// One database connecting if pDAL != null
            }
            return loArray;
        }

        /// <summary>
        /// Mode ALL_FE variant of LoadAll; its wrapped errors carry the LoadAll prefix.
        /// </summary>
        public static CEmployees LoadAllFE() {
            // Load all of the process.
            // One record is generated by datareader cursor.
            CEmployee loSingle = null;		// The value of (CEmployee) class 
            CEmployees loArray = null;	// The CEmployees collection for return.
            IDataReader loDataReader = null;
            CDAL pDAL = new CDAL();

            try {		// One database connecting if pDAL == null
                loArray = new CEmployees();

                pDAL.CmdType = CmdType.StoredProcedure;
                loDataReader = pDAL.ExecReader("BEmployeeSelDel_sp"
                                                , "'zh-tw'"
                                                , "'ALL_FE'");

                while (loDataReader.Read()) {
                    loSingle = new CEmployee();
                    loSingle.DataFromSource(loDataReader);	// Trans data source to Class
                    loArray.Add(loSingle);
                    loSingle = null;		// Remove loSingle
                }
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".LoadAll:" + err.Message);
            }
            finally {		// Close the opened DataReader and connecting.
                if (loDataReader != null) {
                    // SQl DataReader is closed.
                    if (loDataReader.IsClosed != true) loDataReader.Close();
                    loDataReader.Dispose();
                }
                pDAL.CloseConn();			// One database connecting if pDAL != null
            }
            return loArray;
        }

        //GetRoleByEmployeeID
        public static DataSet GetRoleByEmployeeID(string employeeID) {
            // Returns the procedure's GetRoleByEmployeeID result as a DataSet, so its columns are
            // whatever the procedure selects rather than CEmployee fields. The return inside try
            // still runs finally, closing the connection after GetDataSet has returned. Wrapped
            // errors carry the GetEmpsByDeptID prefix.
            CDAL oDAL = null;
            DataSet ds = null;

            try {
                oDAL = new CDAL();
                oDAL.CmdType = CmdType.StoredProcedure;
                ds = oDAL.GetDataSet("BEmployeeSelDel_sp"
               , "'zh-tw'"
               , "'GetRoleByEmployeeID'"
               , CUtility.Quote(employeeID)
               );
                return ds;
            }
            catch (System.Exception err) {
                throw new Exception(CEmployee.ClassName + ".GetEmpsByDeptID:" + err.Message);
            }
            finally {
                oDAL.CloseConn();
            }
        }

        /// <summary>Save data into database table by employee ID.
        /// </summary>
        /// <param name="poDAL">The [CDAL] object.[default null].</param>
        /// <returns>Return true if get the corresponding data; otherwise, return false.</returns>
        public bool Save(CDAL poDAL) {
            // Writes the object through the caller's CDAL when one is given, or through a new one
            // it opens and closes itself. A caller that passes poDAL keeps ownership: Save never
            // closes it, so several saves can share one connection. Every path that does not throw
            // returns true. The flags are not changed after a successful save.
            string lsLUpMethod = "";
            CDAL loDAL;

            // An empty EmployeeID is rejected before any connection is opened.
            if (m_EmployeeID.Length == 0) {
                throw new Exception(CEmployee.ClassName + ".Save:EmployeeID can not be empty.");
            }
            //Determine it is new added or ...:POS enum
            if (IsNewAdded == true) {
                if (IsDeleted == true) return true;
                lsLUpMethod = "NEW";
            }
            else {
                if (IsDeleted == true)
                    lsLUpMethod = "DELETE";
                else
                    lsLUpMethod = "EDIT";
            }

            if (poDAL == null) {
                // Connecting a [CDAL] class for access database.
                loDAL = new CDAL();
            }
            else {
                loDAL = poDAL;
            }
            try {			// database connecting check loUseMySelf!
                //For the store procedure parameter
                if (lsLUpMethod == "DELETE") {
                    loDAL.CmdType = CmdType.StoredProcedure;
                    loDAL.ExecNonQuery("BEmployeeSelDel_sp"
                                     , "'zh-tw'"
                                     , "'DELETE'"
                                     , CUtility.Quote(m_EmployeeID));
                }
                else {
                    loDAL.CmdType = CmdType.StoredProcedure;
                    // Arguments are positional, so they must stay in the order BEmployeeNewEdt_sp
                    // expects; a new field has to be inserted at its matching position. Booleans
                    // go through BoolToInt, PositionSeriesID and SiteID are sent raw, and an N is
                    // prepended to the ToSQL text for the C last and first names, province, county
                    // and note. The password goes out as the stored hash in m_Password.
                    loDAL.ExecNonQuery("BEmployeeNewEdt_sp"
                                     , "'zh-tw'"
                                     , lsLUpMethod
                                     , CUtility.ToSQL(m_EmployeeID, "STRING")
                                     , CUtility.ToSQL(m_DeptID, "STRING")
                                     , "N" + CUtility.ToSQL(m_CLastName, "STRING")
                                     , "N" + CUtility.ToSQL(m_CFirstName, "STRING")
                                     , CUtility.ToSQL(m_EFirstName, "STRING")
                                     , CUtility.ToSQL(m_EMidName, "STRING")
                                     , CUtility.ToSQL(m_ELastName, "STRING")
                                     , CUtility.BoolToInt(m_Sex)
                                     , CUtility.ToSQL(m_PositionID, "STRING")
                                     , CUtility.ToSQL(m_GradeID, "STRING")
                                     , m_PositionSeriesID

                                     , CUtility.ToSQL(m_AssistantID, "STRING")
                                     , CUtility.ToSQL(m_Birthday, "DATE")

                                     , CUtility.ToSQL(m_MarriageStatus, "STRING")
                                     , CUtility.ToSQL(m_EducationDegree, "STRING")
                                     , CUtility.ToSQL(m_InDate, "DATE")
                                     , CUtility.BoolToInt(m_IsExpatriate)
                                     , CUtility.ToSQL(m_Nationality, "STRING")
                                     , "N" + CUtility.ToSQL(m_ProvinceID, "STRING")
                                     , "N" + CUtility.ToSQL(m_County, "STRING")
                                     , CUtility.ToSQL(m_EMail, "STRING")
                                     , CUtility.ToSQL(m_Telephone, "STRING")
                                     , CUtility.ToSQL(m_Mobile, "STRING")
                                     , CUtility.ToSQL(m_Fax, "STRING")

                                     , CUtility.BoolToInt(m_Absent)
                                     , CUtility.BoolToInt(m_Status)
                                     , CUtility.ToSQL(m_Password, "STRING")
                                     , "N" + CUtility.ToSQL(m_Note, "STRING")
                                     , m_SiteID
                                     , CUtility.ToSQL(m_Reserve1, "STRING")
                                     , CUtility.ToSQL(m_Reserve2, "STRING")
                                     , CUtility.ToSQL(m_Reserve3, "STRING")
                                     , CUtility.ToSQL(m_Reserve4, "STRING")
                                     , CUtility.ToSQL(m_Reserve5, "STRING")
                                     , CUtility.ToSQL(m_LUpBy, "STRING")
                                     , CUtility.ToSQL(m_LUpDt, "DATE")
                                     , CUtility.ToSQL(m_NewCode, "STRING")
                                     );

                }
                // Only a connection Save opened itself is closed. The catch block runs the same
                // check before rethrowing, so a caller's CDAL stays open on both success and
                // failure.
                if (poDAL == null) {
                    loDAL.CloseConn();
                }
                return true;
            }
            catch (Exception err) {
                if (poDAL == null) {
                    loDAL.CloseConn();
                }
                throw new Exception(CEmployee.ClassName + ".Save:" + err.Message);
            }
        }

        /// <summary>Delete data from database table by employee ID.
        /// </summary>
        /// <param name="psLUpBy">psLUpBy the value of the column [LUpBy]</param>
        /// <returns>Return true if get the corresponding data; otherwise, return false.</returns>
        public bool Delete(string psLUpBy) {
            // Deletes by this object's EmployeeID through mode DELETE and also passes psLUpBy. The
            // object's flags are left as they are. An empty EmployeeID throws before a connection
            // opens.
            if (m_EmployeeID.Length == 0) throw new Exception(CEmployee.ClassName + ".Delete:EmployeeID can not be empty.");
            CDAL pDAL = new CDAL();

            try {			// database connecting check loUseMySelf!
                //For the store procedure parameter
                pDAL.CmdType = CmdType.StoredProcedure;
                pDAL.ExecNonQuery("BEmployeeSelDel_sp"
                                , "'zh-tw'"
                                , "'DELETE'"
                                , CUtility.Quote(m_EmployeeID)
                                , CUtility.Quote(psLUpBy)
                                );
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".Delete:" + err.Message);
            }
            finally {
                pDAL.CloseConn();
            }
            return true;
        }

        /*del行的內容刪除*/
        public bool Del(string DelEmpNo) {
            // Uses mode DEL, which is a different mode from DELETE, keyed by the DelEmpNo argument
            // rather than this object's EmployeeID, and sends no LUpBy. Errors use the Delete
            // prefix.
            if (DelEmpNo.Length == 0) throw new Exception(CEmployee.ClassName + ".Delete:EmployeeID can not be empty.");
            CDAL pDAL = new CDAL();

            try {			// database connecting check loUseMySelf!
                //For the store procedure parameter
                pDAL.CmdType = CmdType.StoredProcedure;
                pDAL.ExecNonQuery("BEmployeeSelDel_sp"
                                , "'zh-tw'"
                                , "'DEL'"
                                , CUtility.Quote(DelEmpNo)
                                );
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".Delete:" + err.Message);
            }
            finally {
                pDAL.CloseConn();
            }
            return true;
        }

        /*Permission(Key,LUpBy)*/
        public static int GetUserID(string psUserCode) {
            // Maps an EmployeeID to its numeric UserID, or to -1 when Load finds no row. Database
            // errors raised by Load are not caught here and reach the caller.
            int lnID = -1;
            CEmployee loSingle = new CEmployee();
            if (loSingle.Load(psUserCode)) {
                lnID = loSingle.UserID;
            }
            else {
                lnID = -1;
            }

            return lnID;
        }

        /// <summary>Delete data of the given employee from database table [BEmployee]
        /// </summary>
        /// <param name="psLUpBy">psLUpBy the value of the column [LUpBy]</param>
        /// <param name="psKey">The employee ID.</param>
        /// <returns>Return true if get the corresponding data; otherwise, return false.</returns>
        public static bool Delete(string psLUpBy, string psKey) {
            // Static form of Delete(psLUpBy): same DELETE mode and arguments, but the key comes
            // from psKey, so no object has to be loaded first. The parameter order puts LUpBy
            // before the key.
            if (psKey.Length == 0) throw new Exception(CEmployee.ClassName + ".Delete:EmployeeID can not be empty.");
            CDAL pDAL = new CDAL();

            try {			// database connecting check loUseMySelf!
                //For the store procedure parameter
                pDAL.CmdType = CmdType.StoredProcedure;
                pDAL.ExecNonQuery("BEmployeeSelDel_sp"
                                , "'zh-tw'"
                                , "'DELETE'"
                                , CUtility.Quote(psKey)
                                , CUtility.Quote(psLUpBy));
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".Delete:" + err.Message);
            }
            finally {
                pDAL.CloseConn();
            }
            return true;
        }

        /// <summary>取得員工的職稱對應的Leveln0。
        /// 
        /// </summary>
        /// <param name="strEmail">電子信箱。</param>
        public static int GetEmpLevelNO(string strEmail) {
            // Reads the LevelNo of the position held by the employee whose Email equals strEmail.
            // The left join still returns a row for an employee whose PositionID has no match in
            // BPosition. Every exception is swallowed and turned into 0, so 0 can mean a real
            // level 0 or an error.
            CDAL oDAL = null;
            string strSQL;
            int intRet = 0;
            try {
                oDAL = new CDAL();
                oDAL.CmdType = CmdType.Text;
                // EscapeSql doubles single quotes in the email so it stays inside the quoted
                // literal.
                strSQL = "select b.LevelNo from bemployee as a left join BPosition as b on a.PositionID=b.PositionID where a.Email='" + EscapeSql(strEmail) + "'";
                intRet = oDAL.ExecInt(strSQL);
                oDAL.CloseConn();
            }
            catch (System.Exception) {
                intRet = 0;
                oDAL.CloseConn();
            }


            return intRet;
        }
        /// <summary>Set default value of the all properties of current class.
        /// </summary>
        /// equal to VB:Sub Init()

        private void SetDefaultValue() {
            // Both constructors call this first. Every string field except CallerLanguage becomes
            // an empty string, while numbers, booleans and dates keep their type defaults: 0,
            // false and DateTime.MinValue. A failed Load therefore leaves empty strings rather
            // than nulls.
            m_IsNewAdded = true;	// Flag for checking added new or not
            m_IsDeleted = false;	// Flag for checking deleted  or not

            m_EmployeeID = "";
            m_DeptID = "";
            m_CDeptName = "";
            m_EDeptName = "";
            m_CLastName = "";
            m_CFirstName = "";
            m_EFirstName = "";
            m_EMidName = "";
            m_ELastName = "";
            m_PositionID = "";
            m_CPositionName = "";
            m_EPositionName = "";
            m_GradeID = "";
            m_CGradeName = "";
            m_EGradeName = "";
            m_AssistantID = "";
            m_ProvinceID = "";
            m_County = "";
            m_MarriageStatus = "";
            m_EducationDegree = "";
            m_Nationality = "";
            m_EMail = "";
            m_Telephone = "";
            m_Mobile = "";
            m_Fax = "";
            m_Password = "";
            m_Note = "";
            m_SiteName = "";
            m_Reserve1 = "";
            m_Reserve2 = "";
            m_Reserve3 = "";
            m_Reserve4 = "";
            m_Reserve5 = "";
            m_LUpBy = "";
            m_NewCode = "";
        }

        /// <summary>Get the column data from source(IDataReader object).This function will be referenced many times in selecting operation.
        /// </summary>
        /// <param name="pdr">The IDataReader</param>
        /// equal to VB:Sub Trans(prArray as ADODB.Record)
        public void DataFromSource(IDataReader pdr) {
            // Marks the object as an existing, not deleted record, so a later Save sends EDIT.
            // Each column read here must be present in the reader, whatever procedure or SQL
            // produced it. Strings are trimmed, and null columns become empty strings, 0, false or
            // DateTime.MinValue depending on type.
            m_IsNewAdded = false;	// Flag for checking added new or not
            m_IsDeleted = false;	// Flag for checking deleted  or not

            // Each value is compared with DBNull.Value before converting, because Convert.ToInt32
            // throws on DBNull; a null UserID therefore becomes 0.
            m_UserID = System.Convert.ToInt32(pdr["UserID"] == System.DBNull.Value ? 0 : pdr["UserID"]);

            m_EmployeeID = (pdr["EmployeeID"] == System.DBNull.Value) ? string.Empty : pdr["EmployeeID"].ToString().Trim();
            m_DeptID = (pdr["DeptID"] == System.DBNull.Value) ? string.Empty : pdr["DeptID"].ToString().Trim();
            m_CDeptName = (pdr["cdeptname"] == System.DBNull.Value) ? string.Empty : pdr["cdeptname"].ToString().Trim();
            m_CLastName = (pdr["CLastName"] == System.DBNull.Value) ? string.Empty : pdr["CLastName"].ToString().Trim();
            m_CFirstName = (pdr["CFirstName"] == System.DBNull.Value) ? string.Empty : pdr["CFirstName"].ToString().Trim();
            m_EFirstName = (pdr["EFirstName"] == System.DBNull.Value) ? string.Empty : pdr["EFirstName"].ToString().Trim();
            m_EMidName = (pdr["EMidName"] == System.DBNull.Value) ? string.Empty : pdr["EMidName"].ToString().Trim();
            m_ELastName = (pdr["ELastName"] == System.DBNull.Value) ? string.Empty : pdr["ELastName"].ToString().Trim();
            // Convert.ToBoolean returns a bit column's own value and gives true for any non-zero
            // number; a null column is replaced by 0 and so becomes false.
            m_Sex = Convert.ToBoolean(pdr["Sex"] == System.DBNull.Value ? 0 : pdr["Sex"]);
            m_PositionID = (pdr["PositionID"] == System.DBNull.Value) ? string.Empty : pdr["PositionID"].ToString().Trim();
            m_GradeID = (pdr["GradeID"] == System.DBNull.Value) ? string.Empty : pdr["GradeID"].ToString().Trim();
            m_PositionSeriesID = Convert.ToInt32(pdr["PositionSeriesID"] == System.DBNull.Value ? 0 : pdr["PositionSeriesID"]);
            m_AssistantID = (pdr["AssistantID"] == System.DBNull.Value) ? string.Empty : pdr["AssistantID"].ToString().Trim();
            // Passing null to Convert.ToDateTime returns DateTime.MinValue, so a null birthday
            // reads as MinValue instead of throwing. InDate and LUpDt follow the same rule.
            m_Birthday = System.Convert.ToDateTime(pdr["Birthday"] == System.DBNull.Value ? null : pdr["Birthday"]);
            m_MarriageStatus = (pdr["MarriageStatus"] == System.DBNull.Value) ? string.Empty : pdr["MarriageStatus"].ToString().Trim();
            m_EducationDegree = (pdr["EducationDegree"] == System.DBNull.Value) ? string.Empty : pdr["EducationDegree"].ToString().Trim();
            m_InDate = System.Convert.ToDateTime(pdr["InDate"] == System.DBNull.Value ? null : pdr["InDate"]);
            m_IsExpatriate = Convert.ToBoolean(pdr["IsExpatriate"] == System.DBNull.Value ? 0 : pdr["IsExpatriate"]);
            m_Nationality = (pdr["Nationality"] == System.DBNull.Value) ? string.Empty : pdr["Nationality"].ToString().Trim();
            m_ProvinceID = (pdr["ProvinceID"] == System.DBNull.Value) ? string.Empty : pdr["ProvinceID"].ToString().Trim();
            m_County = (pdr["County"] == System.DBNull.Value) ? string.Empty : pdr["County"].ToString().Trim();
            m_EMail = (pdr["EMail"] == System.DBNull.Value) ? string.Empty : pdr["EMail"].ToString().Trim();
            m_Telephone = (pdr["Telephone"] == System.DBNull.Value) ? string.Empty : pdr["Telephone"].ToString().Trim();
            m_Mobile = (pdr["Mobile"] == System.DBNull.Value) ? string.Empty : pdr["Mobile"].ToString().Trim();
            m_Fax = (pdr["Fax"] == System.DBNull.Value) ? string.Empty : pdr["Fax"].ToString().Trim();
            m_Absent = Convert.ToBoolean(pdr["Absent"] == System.DBNull.Value ? 0 : pdr["Absent"]);
            m_Status = Convert.ToBoolean(pdr["Status"] == System.DBNull.Value ? 0 : pdr["Status"]);
            // The stored hash goes straight into the field, bypassing the Password setter, so it
            // is not hashed a second time. Trim does not alter the salt:hash form, since Base64
            // text contains no spaces.
            m_Password = (pdr["Password"] == System.DBNull.Value) ? string.Empty : pdr["Password"].ToString().Trim();
            m_Note = (pdr["Note"] == System.DBNull.Value) ? string.Empty : pdr["Note"].ToString().Trim();
            m_SiteID = Convert.ToInt32(pdr["SiteID"] == System.DBNull.Value ? 0 : pdr["SiteID"]);
            m_Reserve1 = (pdr["Reserve1"] == System.DBNull.Value) ? string.Empty : pdr["Reserve1"].ToString().Trim();
            m_Reserve2 = (pdr["Reserve2"] == System.DBNull.Value) ? string.Empty : pdr["Reserve2"].ToString().Trim();
            m_Reserve3 = (pdr["Reserve3"] == System.DBNull.Value) ? string.Empty : pdr["Reserve3"].ToString().Trim();
            m_Reserve4 = (pdr["Reserve4"] == System.DBNull.Value) ? string.Empty : pdr["Reserve4"].ToString().Trim();
            m_Reserve5 = (pdr["Reserve5"] == System.DBNull.Value) ? string.Empty : pdr["Reserve5"].ToString().Trim();
            m_LUpBy = (pdr["LUpBy"] == System.DBNull.Value) ? string.Empty : pdr["LUpBy"].ToString().Trim();
            m_LUpDt = System.Convert.ToDateTime(pdr["LUpDt"] == System.DBNull.Value ? null : pdr["LUpDt"]);
            // Assign to temporary property 
            m_NewCode = m_EmployeeID;
        }
        /// <summary>Determine the Dept degree.
        /// </summary>
        /// <param name="psEmpID">Employee ID.</param>
        /// <returns>0-N, -1 is error.</returns>
        public static int GetDeptLevel(string psEmpID) {
            // Reads levelid from NewEmployee_vw for the employee. A null scalar, which covers an
            // unknown employee, raises the not-found exception, and the catch block wraps it
            // again, so its message carries the GetDeptLevel prefix twice. A found value is
            // converted with Convert.ToInt32.
            string lsCmd;
            int lnLevelNo = -1;
            object loLevelNo = null;

            try {
                CDAL loDAL = new CDAL();
                lsCmd = "select levelid from NewEmployee_vw where employeeid='" + EscapeSql(psEmpID) + "'";
                loDAL.CmdType = CmdType.Text;
                loLevelNo = loDAL.ExecScalar(lsCmd);
                loDAL.CloseConn();
                if (loLevelNo != null) {
                    lnLevelNo = Convert.ToInt32(loLevelNo);
                }
                else {
                    throw new Exception(CEmployee.ClassName + ".GetDeptLevel: Not found the department level No. for employee:" + psEmpID);
                }
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".GetDeptLevel:" + err.Message);
            }
            return lnLevelNo;
        }

        /// <summary>Determine is engineer or not.
        /// </summary>
        /// <param name="psEmpID">Employee ID.</param>
        /// <returns>True or false.</returns>
        public static bool IsEngineer(string psEmpID) {
            // Runs two lookups on one connection: first the employee's grade, then that grade's
            // levelno. No grade gives false, and a grade without a levelno throws. The result is
            // true only for a level strictly above 100, for example 120 gives true and 100 gives
            // false. A non-numeric level makes int.Parse throw. All errors are wrapped, and the
            // connection is closed in finally.
            bool lbRet = false;
            string lsCmd = "select gradeid from bemployee_vw where employeeid='" + EscapeSql(psEmpID) + "'";
            string gradeID = "";
            string strLevelNO = "";
            CDAL loDAL = new CDAL();
            loDAL.CmdType = CmdType.Text;
            try {
                gradeID = loDAL.ExecString(lsCmd);
                if (gradeID == "") {
                    lbRet = false;
                }
                else {
                    lsCmd = "select levelno from bgrade_vw where gradeid='" + EscapeSql(gradeID) + "'";
                    strLevelNO = loDAL.ExecString(lsCmd);
                    if (strLevelNO == "") {
                        throw new Exception(CEmployee.ClassName + ".IsEngineer:not found this grade." + gradeID);
                    }

                    if (int.Parse(strLevelNO) > 100) {
                        lbRet = true;
                    }
                    else {
                        lbRet = false;
                    }
                }
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".IsEngineer:" + err.Message);
            }
            finally {
                loDAL.CloseConn();
            }
            return lbRet;
        }

        /// <summary>Get employee's Dept ID.
        /// </summary>
        /// <param name="psEmpID">Employee ID.</param>
        /// <param name="pnLevelNo">Level No.</param>
        /// <returns>Department ID.</returns>
        public static string GetDeptID(string psEmpID, int pnLevelNo) {
            // Calls the scalar function dbo.GetDeptID_fn with the employee and level and treats an
            // empty result as not found, throwing. GetSupvEmail, GetSupvName and
            // GetSupvAssistantEmail call this overload, so they throw as well when no department
            // matches.
            string deptID;

            CDAL loDAL = new CDAL();
            try {
                loDAL.CmdType = CmdType.Function;
                deptID = loDAL.ExecString("dbo.GetDeptID_fn"
                                        , CUtility.Quote(psEmpID)
                                        , pnLevelNo);
                loDAL.CloseConn();
                if (deptID == "") {
                    throw new Exception(CEmployee.ClassName + ".GetDeptID: Not found the deptment of employee:"
                        + psEmpID + ",Level:" + pnLevelNo.ToString());
                }
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".GetDeptID:" + err.Message);
            }
            finally {
                loDAL.CloseConn();
            }
            return deptID;
        }
        /// <summary>
        /// Loads the full employee and returns its DeptID. Because a failed Load leaves the
        /// default, an unknown employee gives an empty string here instead of the exception the
        /// two-argument overload raises.
        /// </summary>
        public static string GetDeptID(string psEmpID) {
            CEmployee oEmp = new CEmployee(psEmpID);
            return oEmp.DeptID;
        }
        //根據員工發回部門名稱.
        public static string GetDeptName(string strEmpID) {
            // Reads DeptName from BEmployee_vw, whose employee key column is Empno rather than
            // EmployeeID. There is no try block, so CDAL errors reach the caller without the
            // ClassName prefix.
            string strRetVal = "";
            string strSQL = "select DeptName from BEmployee_vw where Empno = '" + EscapeSql(strEmpID) + "'";
            CDAL oDAL = new CDAL();
            oDAL.CmdType = CmdType.Text;
            strRetVal = oDAL.ExecString(strSQL);
            oDAL.CloseConn();
            return strRetVal;
        }

        /// <summary>判斷參數2的上一級部門
        /// 
        /// </summary>
        /// <param name="strUserA"></param>
        /// <param name="strUserB"></param>
        /// <returns></returns>
        public static bool UserAInUserBParentDept(string strUserA, string strUserB) {
            // Resolves both employees to departments through the one-argument GetDeptID, asks
            // CDepartment for the parent of B's department, and returns what
            // CDepartment.IsChildDept reports for A's department against that parent. An unknown
            // employee contributes an empty department ID rather than an error.
            string strDeptA = GetDeptID(strUserA);
            string strDeptB = GetDeptID(strUserB);

            string strDeptBParent = CDepartment.GetParentDept(strDeptB);

            if (CDepartment.IsChildDept(strDeptA, strDeptBParent)) {
                return true;
            }
            else {
                return false;
            }

        }


        /// <summary>Get employee's managerID.
        /// </summary>
        /// <param name="psEmpID">Employee ID.</param>
        /// <param name="pnLevelNo">Level No.</param>
        /// <returns>Manager ID.</returns>
        public static string GetSupvID(string psEmpID, int pnLevelNo) {
            // Asks GetSupvID_sp for the supervisor at the given level and throws when the returned
            // string is empty, with the not-found message wrapped again by the catch block.
            string lsSupvID;

            CDAL loDAL = new CDAL();
            try {
                loDAL.CmdType = CmdType.StoredProcedure;
                lsSupvID = loDAL.ExecString("GetSupvID_sp"
                                                            , "'zh-tw'"
                                                            , CUtility.Quote(psEmpID)
                                                            , pnLevelNo);
                loDAL.CloseConn();
                if (lsSupvID == "") {
                    throw new Exception(CEmployee.ClassName + ".GetSupvID: Not found the supervisor of employee:"
                        + psEmpID + ",Level:" + pnLevelNo.ToString());
                }
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".GetSupvID:" + err.Message);
            }
            finally {
                loDAL.CloseConn();
            }
            return lsSupvID;
        }

        public static string GetSupvIDNoErr(string psEmpID, int pnLevelNo) {
            // Fetches one string covering all levels from GetSupvIDString_sp and picks the part
            // for pnLevelNo. An empty string from the procedure still throws. Otherwise an empty
            // string is returned when no part matches, which includes any level outside 1 to 6.
            string lsSupvID = "";

            string lsSupvIDString;
            string[] arrList;
            int lnPos;
            int i, j;


            CDAL pDAL = new CDAL();
            try {
                pDAL.CmdType = CmdType.StoredProcedure;
                lsSupvIDString = pDAL.ExecString("GetSupvIDString_sp"
                                    , "'zh-tw'"
                                    , CUtility.Quote(psEmpID));

                pDAL.CloseConn();
                if (lsSupvIDString == "") {
                    throw new Exception(CEmployee.ClassName + ".GetSupvIDNoErr: Not found the supervisor of employee:"
                        + psEmpID + ",Level:" + pnLevelNo.ToString());
                }

                // The string is split on semicolons into parts of the form level, colon, ID. The
                // inner loop only acts when j equals pnLevelNo and then takes everything after the
                // first occurrence of that level and a colon. Example: for 1:A1;2:B2 with level 2,
                // the part 2:B2 has the match at position 0, giving B2. When several parts match,
                // the last one wins.
                arrList = lsSupvIDString.Split(';');
                for (i = 0; i < arrList.Length; i++) {
                    // 不檢查0
                    for (j = 1; j <= 6; j++) {
                        if (j == pnLevelNo) {
                            string lsLevel = j.ToString() + ":";
                            lnPos = arrList[i].IndexOf(lsLevel);
                            if (lnPos >= 0) {
                                lsSupvID = arrList[i].Substring(lnPos + lsLevel.Length);
                            }
                        }
                    }
                }  // i
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".GetSupvIDNoErr:" + err.Message);
            }
            finally {
                pDAL.CloseConn();
            }



            return lsSupvID;
        }

        /// <summary>Get employee's All managerID.
        /// </summary>
        /// <param name="psEmpID">Employee ID.</param>
        /// <param name="pnLevelNo">Level No.</param>
        /// <returns>Manager IDs.</returns>
        public static string GetSupvIDs(string psEmpID, int pnLevelNo) {
            // Same shape as GetSupvID but calls GetSupvIDs_sp and returns its string unchanged;
            // how several IDs share one string is decided by the procedure. An empty result
            // throws.
            string lsSupvID;

            CDAL loDAL = new CDAL();
            try {
                loDAL.CmdType = CmdType.StoredProcedure;
                lsSupvID = loDAL.ExecString("GetSupvIDs_sp"
                    , "'zh-tw'"
                    , CUtility.Quote(psEmpID)
                    , pnLevelNo);
                loDAL.CloseConn();
                if (lsSupvID == "") {
                    throw new Exception(CEmployee.ClassName + ".GetSupvIDs: Not found the supervisor of employee:"
                        + psEmpID + ",Level:" + pnLevelNo.ToString());
                }
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".GetSupvIDs:" + err.Message);
            }
            finally {
                loDAL.CloseConn();
            }
            return lsSupvID;
        }
        /// <summary>Check the password is correct or not.
        /// </summary>
        /// <param name="strUserCode">Employee ID.</param>
        /// <param name="strPassword">Employee password.</param>
        /// <returns>True if the Emp password is correct.</returns>
        public static bool CheckLogin(string strUserCode, string strPassword) {
            // A blank user code or password returns false before any database access; null
            // arguments would throw on Trim.
            if ((strPassword.Trim() == "") || (strUserCode.Trim() == "")) {
                return false;
            }
            // A user code with no row leaves Password at its empty default, so IndexOf returns -1
            // and the check below fails without an error.
            CEmployee oEmp = new CEmployee(strUserCode);
            int lnSalt = oEmp.Password.IndexOf(':');
            // lnSalt > 0 also rejects stored text that has no colon or starts with one. The Base64
            // salt before the colon is decoded, the candidate is hashed with it, and the complete
            // salt:hash strings are compared with FixedTimeEquals, whose time does not depend on
            // where equal-length inputs differ. Example: a 16-byte salt is 24 Base64 characters,
            // so the colon sits at index 24 and the 32-byte hash adds 44 more. Text before the
            // colon that is not valid Base64 makes FromBase64String throw.
            if (lnSalt > 0 && CryptographicOperations.FixedTimeEquals(System.Text.Encoding.ASCII.GetBytes(oEmp.Password)
                , System.Text.Encoding.ASCII.GetBytes(HashPassword(strPassword, Convert.FromBase64String(oEmp.Password.Substring(0, lnSalt)))))) {
                return true;
            }
            else {
                return false;
            }
        }
        /// <summary>Check the employee exists or not.
        /// </summary>
        /// <param name="strUserCode">Employee ID.</param>
        /// <returns>True if the employee exists.</returns>
        public static bool CheckUserExist(string strUserCode) {
            // A blank code returns false without a query. Otherwise the answer is whether
            // Load(string) found a row, with database errors arriving as Load's wrapped exception.
            // This uses mode ONE rather than the EXISTS mode Exists uses.
            if ((strUserCode.Trim() == "")) {
                return false;
            }
            CEmployee oEmp = new CEmployee();
            if (oEmp.Load(strUserCode)) {
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>判斷某人是否是某部門的主管
        /// </summary>
        /// <param name="psEmpID"></param>
        /// <param name="pnLevelNo"></param>
        /// <returns></returns>
        public static bool IsDeptSupervisor(string psEmpID, int pnLevelNo) {
            // Calls the scalar function IsDeptSupervisor_fn with the employee and level and
            // returns its boolean through ExecBoolean; errors are wrapped and the connection is
            // closed in finally.
            bool lbIsSupv = false;

            CDAL loDAL = new CDAL();
            try {
                loDAL.CmdType = CmdType.Function;
                lbIsSupv = loDAL.ExecBoolean("IsDeptSupervisor_fn"
                    , CUtility.Quote(psEmpID)
                    , pnLevelNo);
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".IsDeptSupervisor:" + err.Message);
            }
            finally {
                loDAL.CloseConn();
            }
            return lbIsSupv;
        }

        /// <summary>Determine the position degree by the employee No.
        /// </summary>
        /// <param name="psEmpID">Employee ID.</param>
        /// <returns>-1 is error, 0-N.</returns>
        public static int GetPositionLevelNo(string psEmpID) {
            // Loads the employee, then the CPosition for its PositionID, and returns that LevelNo.
            string lsPositionID;
            int lnLevelNo = -1;
            try {
                CEmployee oEmp = new CEmployee(psEmpID);
                lsPositionID = oEmp.PositionID;
                // An empty ID, which is also what an unknown employee has, and the literal text
                // NULL stored as the ID both skip the position lookup, leaving -1.
                if (lsPositionID != "" && lsPositionID != "NULL") {
                    CPosition oPosition = new CPosition(lsPositionID);
                    lnLevelNo = oPosition.LevelNo;
                }
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".GetPositionLevelNo:" + err.Message);
            }
            return lnLevelNo;
        }

        /// <summary>Get grade name.
        /// </summary>
        /// <param name="psLanguage">Language.</param>
        /// <param name="psEmpNO">Employee ID.</param>
        /// <returns>Grade name, empty if not found.</returns>
        public static string GetGradeName(string psLanguage, string psEmpNO) {
            // Loads the employee and then its CGrade, returning CName when psLanguage is exactly
            // zh-tw and EName for any other value, with case sensitive matching. Every exception
            // is swallowed, so an error and a missing grade both give an empty string.
            string lsGradeID;
            string lsGradeName = "";
            try {
                CEmployee oEmp = new CEmployee(psEmpNO);
                lsGradeID = oEmp.GradeID;
                if (lsGradeID != "") {
                    CGrade oGrade = new CGrade(lsGradeID);
                    if (psLanguage == "zh-tw") {
                        lsGradeName = oGrade.CName;
                    }
                    else {
                        lsGradeName = oGrade.EName;
                    }
                }
            }
            catch (Exception) {

            }
            return lsGradeName;
        }

        /// <summary>Determine the Grade degree by the employee No.
        /// </summary>
        /// <param name="psEmpID">Employee ID.</param>
        /// <returns>0-N, -1 is error.</returns>
        public static int GetGradeLevelNo(string psEmpID) {
            // Same pattern as GetPositionLevelNo but through the grade: -1 when the employee has
            // no GradeID, which includes an unknown employee; errors are wrapped.
            string lsGradeID;
            int lnLevelNo = -1;
            try {
                CEmployee oEmp = new CEmployee(psEmpID);
                lsGradeID = oEmp.GradeID;
                if (lsGradeID != "") {
                    CGrade oGrade = new CGrade(lsGradeID);
                    lnLevelNo = oGrade.LevelNo;
                }
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".GetGradeLevelNo:" + err.Message);
            }
            return lnLevelNo;
        }
        /// <summary>Determine whether the employee is expatriate.
        /// </summary>
        /// <param name="psEmpID">Employee ID.</param>
        /// <returns>True if the employee is expatriate.</returns>
        public static bool GetIsExpatriate(string psEmpID) {
            // Loads the employee and returns its IsExpatriate flag, which stays false when no row
            // matches. Wrapped errors carry the GetGradeLevelNo prefix.
            bool lbExpatriate = false;
            try {
                CEmployee oEmp = new CEmployee(psEmpID);
                lbExpatriate = oEmp.IsExpatriate;
            }
            catch (Exception err) {
                throw new Exception(CEmployee.ClassName + ".GetGradeLevelNo:" + err.Message);
            }
            return lbExpatriate;
        }
        //根據員工號得到員工的Email
        public static string GetEmployeeEmail(string psEmpID) {
            // An empty ID, or one Exists rejects, returns an empty string. Otherwise the full
            // record is loaded for its EMail, so the call costs two database round trips.
            string retStr = "";
            if (psEmpID == "") return "";
            if (!Exists(psEmpID)) return "";
            CEmployee oEmp;
            oEmp = new CEmployee(psEmpID);
            retStr = oEmp.EMail;
            oEmp = null;
            return retStr;
        }
        //根据员工号得到秘书的Email
        public static string GetAssistantEmail(string psEmpID) {
            // Follows AssistantID to a second employee and returns that employee's EMail. The
            // assistant ID is not checked with Exists, so an unknown assistant yields the default
            // empty email.
            string retStr = "";
            if (psEmpID == "") return "";
            if (!Exists(psEmpID)) return "";
            CEmployee oEmp;
            oEmp = new CEmployee(psEmpID);
            String strAssistantID = oEmp.AssistantID.Trim();
            // The trimmed assistant ID is used both for the empty test and for the second load.
            if (strAssistantID != "") {
                oEmp = new CEmployee(strAssistantID);
                retStr = oEmp.EMail;
            }
            else {
                retStr = "";
            }
            oEmp = null;

            return retStr;
        }
        //根据员工号得到员工的名称
        public static string GetEmployeeName(string psEmpID) {
            // Passes an empty language string, which the params overload treats as not zh-tw, so
            // this form returns EFirstName, a space and ELastName; for EFirstName A and ELastName
            // B the result is A B.
            return GetEmployeeName(psEmpID, "");
        }
        //根据员工号得到员工的名称
        public static string GetEmployeeName(string psEmpID, params string[] psLang) {
            string retStr = "";
            if (psEmpID == "") return "";
            if (!Exists(psEmpID)) return "";
            CEmployee oEmp;
            oEmp = new CEmployee(psEmpID);
            // CLastName followed by CFirstName, with no separator, is used when no language is
            // given or when it is zh-tw in any letter case; any other value selects EFirstName, a
            // space and ELastName.
            if (psLang.Length > 0 && psLang[0].ToLower() != "zh-tw")
                retStr = oEmp.EFirstName + " " + oEmp.ELastName;
            else
                retStr = oEmp.CLastName + oEmp.CFirstName;
            return retStr;
        }
        /// <summary>
        /// 根据员工号得到秘书员工的名称
        /// </summary>
        /// <param name="psEmpID"></param>
        /// <param name="psLang"></param>
        /// <returns></returns>
        public static string GetAssistantName(string psEmpID, params string[] psLang) {
            // Same lookup as GetAssistantEmail but returns the assistant's name. With no language
            // argument it defaults to the C name fields, unlike the one-argument GetEmployeeName.
            string retStr = "";
            if (psEmpID == "") return "";
            if (!Exists(psEmpID)) return "";
            CEmployee oEmp;
            oEmp = new CEmployee(psEmpID);
            String strAssistantID = oEmp.AssistantID.Trim();
            if (strAssistantID != "") {
                oEmp = new CEmployee(strAssistantID);
                if (psLang.Length > 0) {
                    if (psLang[0].ToLower() == "zh-tw")
                        retStr = oEmp.CLastName + oEmp.CFirstName;
                    else
                        retStr = oEmp.EFirstName + " " + oEmp.ELastName;
                }
                else {
                    retStr = oEmp.CLastName + oEmp.CFirstName;
                }
            }
            else {
                retStr = "";
            }
            return retStr;
        }

        public static string GetEmployeeNameCE(string psEmpID) {
            // Reads empName from NewEmployee_vw in a single query with no Exists check; for an
            // unknown ID the result is whatever ExecString returns when the query has no row.
            CDAL oDAL = new CDAL();
            string strRetVal = "";
            string strSQL = "select empName from NewEmployee_vw where EmployeeID = '" + EscapeSql(psEmpID) + "'";
            oDAL.CmdType = CmdType.Text;
            strRetVal = oDAL.ExecString(strSQL);
            oDAL.CloseConn();
            return strRetVal;
        }
        //由部门ID和部门level得到部门主管Email信息
        public static string GetSupvEmail(string psEmpID, int pnDeptLevel) {
            // Finds the employee's department at pnDeptLevel, which throws when none matches, then
            // collects the email of that department's SupvID and of its AgentID1. Either may be
            // missing. With both present the result is the supervisor's email, a comma with no
            // space, then the agent's email.
            string retVal = "";
            string strDeptID = "";
            if (psEmpID == "") return "";
            if (!Exists(psEmpID)) return "";
            strDeptID = GetDeptID(psEmpID, pnDeptLevel);
            CDepartment oDept = new CDepartment(strDeptID);
            string strSupvID = oDept.SupvID;
            string strAgentID = oDept.AgentID1;
            oDept = null;

            // Trim only affects the emptiness test; the untrimmed ID is passed to the constructor.
            if (strSupvID.Trim() != "") {

                CEmployee oEmp = new CEmployee(strSupvID);
                retVal = oEmp.EMail;
            }
            if (strAgentID.Trim() != "") {
                CEmployee oEmpAgent = new CEmployee(strAgentID);
                if (retVal == "")
                    retVal = oEmpAgent.EMail;
                else
                    retVal = retVal + "," + oEmpAgent.EMail;
            }
            return retVal;
        }
        //根据员工号得到员工的Email
        public static string GetEmail(string psEmpID) {
            // Single-query alternative to GetEmployeeEmail that reads Email from NewEmployee_vw
            // instead of loading the whole record.
            string retStr = "";
            string strSQL = "select Email from NewEmployee_vw where EmployeeID = '" + EscapeSql(psEmpID) + "'";

            CDAL oDAL = new CDAL();
            oDAL.CmdType = CmdType.Text;
            retStr = oDAL.ExecString(strSQL);
            oDAL.CloseConn();
            return retStr;
        }
        //根据工号来去职位名称
        public static string GetPositionName(string psEmpID) {
            // Reads PositionName from BEmployee_vw keyed by Empno; errors reach the caller without
            // the ClassName prefix.
            CDAL oDAL = new CDAL();
            string strRetVal = "";
            string strSQL = "select PositionName from BEmployee_vw where Empno = '" + EscapeSql(psEmpID) + "'";
            oDAL.CmdType = CmdType.Text;
            strRetVal = oDAL.ExecString(strSQL);
            oDAL.CloseConn();
            return strRetVal;
        }
        //根据工号来去职位ID
        public static string GetPositionID(string psEmpID) {
            // Same query as GetPositionName but returns the PositionID column.
            CDAL oDAL = new CDAL();
            string strRetVal = "";
            string strSQL = "select PositionID from BEmployee_vw where Empno = '" + EscapeSql(psEmpID) + "'";
            oDAL.CmdType = CmdType.Text;
            strRetVal = oDAL.ExecString(strSQL);
            oDAL.CloseConn();
            return strRetVal;
        }
        //生根據員工號得到員工的名稱
        public static string GetSupvName(string psEmpID, int pnDeptLevel, params string[] psLang) {
            // Name counterpart of GetSupvEmail: the supervisor and first agent of the department
            // at pnDeptLevel, each rendered with the language rule of GetAssistantName and joined
            // by a comma. Example: with both present and no language given, the result is the
            // supervisor's CLastName and CFirstName, a comma, then the agent's.
            string retStr = "";
            string strDeptID = "";
            if (psEmpID == "") return "";
            if (!Exists(psEmpID)) return "";
            strDeptID = GetDeptID(psEmpID, pnDeptLevel);
            CDepartment oDept = new CDepartment(strDeptID);
            string strSupvID = oDept.SupvID;
            string strAgentID = oDept.AgentID1;
            oDept = null;

            if (strSupvID.Trim() != "") {

                CEmployee oEmp = new CEmployee(strSupvID);
                if (psLang.Length > 0) {
                    if (psLang[0].ToLower() == "zh-tw")
                        retStr = oEmp.CLastName + oEmp.CFirstName;
                    else
                        retStr = oEmp.EFirstName + " " + oEmp.ELastName;
                }
                else {
                    retStr = oEmp.CLastName + oEmp.CFirstName;
                }
            }
            if (strAgentID.Trim() != "") {
                CEmployee oEmpAgent = new CEmployee(strAgentID);
                if (retStr == "") {
                    if (psLang.Length > 0) {
                        if (psLang[0].ToLower() == "zh-tw")
                            retStr = oEmpAgent.CLastName + oEmpAgent.CFirstName;
                        else
                            retStr = oEmpAgent.EFirstName + " " + oEmpAgent.ELastName;
                    }
                    else {
                        retStr = oEmpAgent.CLastName + oEmpAgent.CFirstName;
                    }
                }
                else {
                    if (psLang.Length > 0) {
                        if (psLang[0].ToLower() == "zh-tw")
                            retStr = retStr + "," + oEmpAgent.CLastName + oEmpAgent.CFirstName;
                        else
                            retStr = retStr + "," + oEmpAgent.EFirstName + " " + oEmpAgent.ELastName;
                    }
                    else {
                        retStr = retStr + "," + oEmpAgent.CLastName + oEmpAgent.CFirstName;
                    }
                }
            }
            return retStr;
        }
        //根据部门ID和部门level得到部门主管秘书的Email信息
        public static string GetSupvAssistantEmail(string psEmpID, int pnDeptLevel) {
            // Like GetSupvEmail, but the supervisor and agent are mapped to their assistants'
            // emails through GetAssistantEmail, which runs Exists and loads records for each. When
            // the supervisor part is empty, the agent's result is returned alone without a leading
            // comma.
            string retVal = "";
            string strDeptID = "";
            if (psEmpID == "") return "";
            if (!Exists(psEmpID)) return "";
            strDeptID = GetDeptID(psEmpID, pnDeptLevel);
            CDepartment oDept = new CDepartment(strDeptID);
            string strSupvID = oDept.SupvID;
            string strAgentID = oDept.AgentID1;
            oDept = null;

            // GetAssistantEmail can itself return an empty string, and that empty value then
            // decides the agent branch below.
            if (strSupvID.Trim() != "") {
                retVal = GetAssistantEmail(strSupvID);
            }
            if (strAgentID.Trim() != "") {
                if (retVal == "")
                    retVal = GetAssistantEmail(strAgentID);
                else
                    retVal = retVal + "," + GetAssistantEmail(strAgentID);
            }
            return retVal;
        }

        //按部門
        public static DataSet GetEmpsByDeptID(string psDeptID) {
            // Returns the EMP_IN_DEPT result for one department as a DataSet; as in
            // GetRoleByEmployeeID, finally closes the connection after GetDataSet has returned.
            CDAL oDAL = null;
            DataSet ds = null;

            try {
                oDAL = new CDAL();
                oDAL.CmdType = CmdType.StoredProcedure;
                ds = oDAL.GetDataSet("BEmployeeSelDel_sp"
               , "'zh-tw'"
               , "'EMP_IN_DEPT'"
               , CUtility.Quote(psDeptID)
               );
                return ds;
            }
            catch (System.Exception err) {
                throw new Exception(CEmployee.ClassName + ".GetEmpsByDeptID:" + err.Message);
            }
            finally {
                oDAL.CloseConn();
            }
        }

        /*以語言得到員工職務*/
        public static string GetEmpDuty(string psLanguage, string psEmpNO) {
            // Joins the employee to its position and returns CName when psLanguage is exactly
            // zh-tw, otherwise EName. The inner join yields no row when PositionID has no match.
            // The key goes through CUtility.Quote, and any error returns an empty string.
            CDAL oDAL = null;

            string strRetVal, strSQL;


            try {

                oDAL = new CDAL();
                oDAL.CmdType = CmdType.Text;
                if (psLanguage == "zh-tw")
                    strSQL = "select CName from bEmployee a inner join bPosition b on a.PositionID=b.PositionID where a.EmployeeID=" + CUtility.Quote(psEmpNO);
                else
                    strSQL = "select EName from bEmployee a inner join bPosition b on a.PositionID=b.PositionID where a.EmployeeID=" + CUtility.Quote(psEmpNO);

                strRetVal = oDAL.ExecString(strSQL);
                oDAL.CloseConn();

            }
            catch (System.Exception) {
                strRetVal = "";
                oDAL.CloseConn();
            }

            return strRetVal;


        }
        //根据工号查出员工的职位ID
        public static string GetEmpDutyID(string psEmpNO) {
            // Returns the PositionID only when it matches a row in bPosition, because of the inner
            // join, whereas GetPositionID reads the view; any error returns an empty string.
            CDAL oDAL = null;

            string strRetVal, strSQL;


            try {

                oDAL = new CDAL();
                oDAL.CmdType = CmdType.Text;

                strSQL = "select a.PositionID from bEmployee a inner join bPosition b on a.PositionID=b.PositionID where a.EmployeeID=" + CUtility.Quote(psEmpNO);

                strRetVal = oDAL.ExecString(strSQL);
                oDAL.CloseConn();

            }
            catch (System.Exception) {
                strRetVal = "";
                oDAL.CloseConn();
            }

            return strRetVal;



        }

        /// <summary>The password's PBKDF2 (SHA-256) hash with that salt, as "salt:hash" in Base64.
        /// </summary>
        private static string HashPassword(string psPassword, byte[] pbSalt) {
            // 600000 PBKDF2 iterations over SHA-256 produce a 32-byte key. The salt is written in
            // front so the stored text alone lets CheckLogin repeat the computation. Changing the
            // iteration count, algorithm or output length makes every existing hash fail
            // CheckLogin, because CheckLogin reuses this method and takes only the salt from
            // storage. A 16-byte salt gives 24 characters, and with the colon and 44 hash
            // characters the result is 69 characters long.
            byte[] lbHash = Rfc2898DeriveBytes.Pbkdf2(psPassword, pbSalt, 600000, HashAlgorithmName.SHA256, 32);
            return Convert.ToBase64String(pbSalt) + ":" + Convert.ToBase64String(lbHash);
        }

        private static string EscapeSql(string psValue) {
            // Doubles each single quote so the value can sit inside a quoted literal; it's becomes
            // it''s. Null becomes an empty string, so the query then looks up an empty key.
            return psValue == null ? "" : psValue.Replace("'", "''");
        }
    }
}
