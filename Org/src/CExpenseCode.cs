/*
 * Maps rows of the expense-code table to objects and writes them back through the CDAL data layer.
 * Most lookups and the deletes call one stored procedure with a mode argument (ONE, PAGE, ALL,
 * DELETE), while inserts and edits call a second one. DataFromSource copies each fetched row into
 * the fields and marks the object as loaded. After that, the IsNewAdded and IsDeleted flags decide
 * whether Save inserts, edits, deletes or skips. Each method that touches the database creates its
 * own CDAL and closes it when done, except Save when the caller passes one in.
 */
using System;
using System.Data;
using SecWiboDal;

namespace Org
{
	#region " class CExpenseCode"
	public class CExpenseCode
	{
    
    /// <summary>
    /// Prefixed to the messages of the exceptions this class wraps, as in "CExpenseCode.Load:...",
    /// so the failing method can be read from the text.
    /// </summary>
    public static readonly string ClassName = "CExpenseCode";

		#region " constant"


    private const string msOrgDB = "FIHORGDB";
		#endregion
		
		#region " variable"
				
		private string m_ExpenseCode;
		private int m_LevelID;
		private string m_ParentCode;
		private bool m_HasSubItem;
		private string m_CName;
		private string m_EName;
		private string m_AreaID;
		private string m_BUID;
		private string m_Note;
		private string m_LUPBY;
		private DateTime m_LUPDT;
    /// <summary>
    /// DataFromSource sets this equal to m_ExpenseCode, and it is sent as the last argument of an
    /// insert or edit, so a loaded object sends the same code twice unless NewCode is changed.
    /// </summary>
    private string m_NewCode;

		/// <summary>
		/// True after the default constructor and false after DataFromSource; together with
		/// m_IsDeleted it picks the action Save takes.
		/// </summary>
		private bool m_IsNewAdded;
    private bool m_IsDeleted;
		#endregion
		
		#region " property"

    private string m_CallerLanguage;
		public string ExpenseCode
		{
			get{return m_ExpenseCode;}
			set{m_ExpenseCode = value;}
		}
		public int LevelID
		{
			get{return m_LevelID;}
			set{m_LevelID = value;}
		}
		public string ParentCode
		{
			get{return m_ParentCode;}
			set{m_ParentCode = value;}
		}
		public bool HasSubItem
		{
			get{return m_HasSubItem;}
			set{m_HasSubItem = value;}
		}
		public string CName
		{
			get{return m_CName;}
			set{m_CName = value;}
		}
		public string EName
		{
			get{return m_EName;}
			set{m_EName = value;}
		}
		public string AreaID
		{
			get{return m_AreaID;}
			set{m_AreaID = value;}
		}
		public string BUID
		{
			get{return m_BUID;}
			set{m_BUID = value;}
		}
		public string Note
		{
			get{return m_Note;}
			set{m_Note = value;}
		}
		public string LUPBY
		{
			get{return m_LUPBY;}
			set{m_LUPBY = value;}
		}
		public DateTime LUPDT
		{
			get{return m_LUPDT;}
			set{m_LUPDT = value;}
		}
    public string NewCode
    {
      get{return m_NewCode;}
      set{m_NewCode = value;}
    }

    public bool IsNewAdded
		{
			get{return m_IsNewAdded;}
      set{m_IsNewAdded = value;}
    }
    public bool IsDeleted
    {
      get { return m_IsDeleted; }
      set { m_IsDeleted = value; }
    }
    public string CallLanguage
    {
      get { return m_CallerLanguage; }
      set { m_CallerLanguage = value; }
    }
		#endregion
		
		#region " constructor"
		/// <summary>
		/// Starts an object that is not yet stored: IsNewAdded is true and the strings are empty,
		/// so Save will insert it.
		/// </summary>
		public CExpenseCode()
		{
			SetDefaultValue();
		}
		/// <summary>
		/// Fills the object from the database without running SetDefaultValue; an unknown key makes
		/// the constructor throw from Load.
		/// </summary>
		public CExpenseCode(string psKey)
		{
			Load(psKey);
		}
		#endregion

		#region " public method region"
    /// <summary>
    /// Builds a field-by-field copy through the default constructor, then overwrites its flags too,
    /// so a copy of a loaded object keeps IsNewAdded false and saves as an edit.
    /// </summary>
    public CExpenseCode Copy()
    {
      CExpenseCode loVal = new CExpenseCode();
      loVal.ExpenseCode = m_ExpenseCode;
      loVal.LevelID = m_LevelID;
      loVal.ParentCode = m_ParentCode;
      loVal.HasSubItem = m_HasSubItem;
      loVal.CName = m_CName;
      loVal.EName = m_EName;
      loVal.AreaID = m_AreaID;
      loVal.BUID = m_BUID;
      loVal.Note = m_Note;
      loVal.LUPBY = m_LUPBY;
      loVal.LUPDT = m_LUPDT;
      loVal.NewCode = NewCode;
      loVal.IsNewAdded = m_IsNewAdded;
      loVal.IsDeleted = m_IsDeleted;

      return loVal;
    }
		/// <summary>
		/// True when the ONE lookup returns at least one row; the row's values are never read.
		/// </summary>
		public static bool Exists(string pKey)
		{
			IDataReader objIDR = null;
			bool lbRet = false;
			CDAL objDAL = new CDAL();
      try
      {
        objDAL.CmdType = CmdType.StoredProcedure;
        objIDR = objDAL.ExecReader("BExpenseCodeSelDel_sp", "'zh-tw'", "'ONE'", "'" + SqlEscape(pKey) + "'");
        if (objIDR.Read())
        {
          lbRet = true;
        }

        return lbRet;
      }
			catch (Exception ex)
			{
				throw new Exception (ClassName+".Exists:Error occurred.-->" + ex.Message);
      }
      finally
      {
        // Reader cleanup runs first, then the connection is closed; if the call threw before a
        // reader existed, objIDR is still null and only the connection is closed.
        if (objIDR != null)
        {
          if( !objIDR.IsClosed ) objIDR.Close();
          objIDR.Dispose();
        }
        objDAL.CloseConn();
      }
    }
    /// <summary>
    /// Counts the child rows whose parentcode equals the key and returns "DEPT" when there is at
    /// least one, else an empty string; for example, 3 children give "DEPT", while 0 or a null
    /// scalar give "".
    /// </summary>
    public static string HasDept(string pKey)
    {
      string lsSql;
      object lObjRet = null;
      string lsRet = "";
      CDAL objDAL = new CDAL();
      try
      {
        lsSql = "select count(*) from bexpensecode where parentcode='" + SqlEscape(pKey) + "'";
        objDAL.CmdType = CmdType.Text;
        lObjRet = objDAL.ExecScalar(lsSql);
        if (lObjRet != null && Convert.ToInt32(lObjRet) > 0)
        {
          lsRet = "DEPT";
        }
        else
        {
          lsRet = "";
        }
        return lsRet;
      }
      catch (Exception ex)
      {
        throw new Exception(ClassName + ".HasDept:Error occurred.-->" + ex.Message);
      }
      finally
      {
        objDAL.CloseConn();
      }
    }
		/// <summary>
		/// Fills this object from the ONE row for the key and returns true. A missing row throws
		/// "Not found", which the catch below wraps again, so for key k the caller sees
		/// "CExpenseCode.Load:Error occurred.--&gt;CExpenseCode.Load:Not found:k".
		/// </summary>
		public bool Load(string pKey)
		{
			IDataReader objIDR = null;
			bool lbRet = false;
			CDAL objDAL = new CDAL();
			try
			{
        objDAL.CmdType = CmdType.StoredProcedure;
        objIDR = objDAL.ExecReader("BExpenseCodeSelDel_sp", "'zh-tw'", "'ONE'", "'" + SqlEscape(pKey) + "'");
        if (objIDR.Read())
				{
					DataFromSource(objIDR);
					lbRet = true;
				}
				else
				{
					throw new Exception (ClassName+".Load:Not found:"+ pKey);
				}
				return lbRet;
			}
			catch (Exception ex)
			{
				throw new Exception (ClassName+".Load:Error occurred.-->" + ex.Message);
			}
			finally
			{
        if (objIDR != null)
      	{
          if( !objIDR.IsClosed ) objIDR.Close();
          objIDR.Dispose();
      	}
				objDAL.CloseConn();
			}
		}
		
    /// <summary>
    /// Returns the page the stored procedure's PAGE mode selects; index and size are passed as
    /// plain numbers, and an empty page gives an empty, non-null collection.
    /// </summary>
    public static CExpenseCodes LoadPage(int pnPageIndex,int pnPageSize)
    {
      CExpenseCode objVal;
      CExpenseCodes objVals = null;
      IDataReader objIDR = null;
      CDAL objDAL = new CDAL();
      try
      {
        objVals = new CExpenseCodes();
        objDAL.CmdType = CmdType.StoredProcedure;
        objIDR = objDAL.ExecReader("BExpenseCodeSelDel_sp", "'zh-tw'", "'PAGE'", pnPageIndex,pnPageSize);
        while (objIDR.Read())
        {
          objVal = new CExpenseCode();
          objVal.DataFromSource(objIDR);
          objVals.Add(objVal);
          objVal = null;
        }
        return objVals;
      }
      catch (Exception ex)
      {
        throw new Exception (ClassName+".LoadPage:" + ex.Message);
      }
      finally
      {
        if (objIDR != null)
            {
          if( !objIDR.IsClosed ) objIDR.Close();
          objIDR.Dispose();
            }
        objDAL.CloseConn();
      }
    }

    /// <summary>
    /// Runs the caller's SQL text unchanged, so every result row must carry each column
    /// DataFromSource reads by name.
    /// </summary>
    public static CExpenseCodes LoadBySql(string psSql)
    {
      CExpenseCode objVal;
      CExpenseCodes objVals = null;
      IDataReader objIDR = null;
      CDAL objDAL = new CDAL();
      try
      {
        objVals = new CExpenseCodes();
        objDAL.CmdType = CmdType.Text;
        objIDR = objDAL.ExecReader(psSql);
        while (objIDR.Read())
        {
          objVal = new CExpenseCode();
          objVal.DataFromSource(objIDR);
          objVals.Add(objVal);
          objVal = null;
        }
        return objVals;
      }
      catch (Exception ex)
      {
        throw new Exception (ClassName+".LoadBySql:" + ex.Message);
      }
      finally
      {
        if (objIDR != null)
            {
          if( !objIDR.IsClosed ) objIDR.Close();
          objIDR.Dispose();
            }
        objDAL.CloseConn();
      }
    }
    /// <summary>
    /// Loads every row the ALL mode returns, in the order the procedure returns them.
    /// </summary>
    public static CExpenseCodes LoadAll()
    {
      CExpenseCode objVal;
      CExpenseCodes objVals = null;
      IDataReader objIDR = null;
      CDAL objDAL = new CDAL();
      try
      {
        objVals = new CExpenseCodes();
				objDAL.CmdType = CmdType.StoredProcedure;
        objIDR = objDAL.ExecReader("BExpenseCodeSelDel_sp", "'zh-tw'", "'ALL'");
        while (objIDR.Read())
        {
          objVal = new CExpenseCode();
          objVal.DataFromSource(objIDR);
          objVals.Add(objVal);
          objVal = null;
        }
        return objVals;
      }
      catch (Exception ex)
      {
        throw new Exception (ClassName+".LoadAll:" + ex.Message);
      }
      finally
      {
        if (objIDR != null)
				{
          if( !objIDR.IsClosed ) objIDR.Close();
          objIDR.Dispose();
				}
        objDAL.CloseConn();
      }
    }	

		/// <summary>
		/// Chooses the action from the flags: new and deleted returns true with no database call;
		/// new gives NEW; deleted gives DELETE; otherwise EDIT. A poDAL passed in is used but left
		/// open for the caller, otherwise a private one is opened and closed here.
		/// </summary>
		public bool Save(CDAL poDAL)
		{
      string lsAction = "";
      CDAL objDAL;
      // Runs before any flag check, so even an object that is both new and deleted needs a
      // non-empty code.
      if (m_ExpenseCode.Length == 0)
      {
          throw new Exception(ClassName + ".Save:Expense code can not be empty.");
      }

			if (IsNewAdded)
			{
				// An object added and deleted before it was ever stored has no row to remove.
				if (IsDeleted) return true;
        lsAction = "NEW";
      }
			else
			{
				if(IsDeleted)lsAction = "DELETE";
				else lsAction = "EDIT";
			}
			if (poDAL == null)
      {
        objDAL = new CDAL();
      }
      else
      {
        objDAL = poDAL;
      }
      try
			{
        if (lsAction == "DELETE")
        {
          objDAL.CmdType = CmdType.StoredProcedure;
          // This path passes no updater argument, unlike Delete(psLUpBy).
          objDAL.ExecNonQuery("BExpenseCodeSelDel_sp", "'zh-tw'", "'DELETE'", "'" + SqlEscape(m_ExpenseCode) + "'");
        }
        else
        {
          objDAL.CmdType = CmdType.StoredProcedure;
          // Arguments are positional and must follow the procedure's parameter order, with the
          // current code first and NewCode last; the N placed before the Chinese name and the note
          // makes SQL Server read them as Unicode literals when ToSQL yields a quoted string.
          objDAL.ExecNonQuery("BExpenseCodeNewEdt_sp"
          , "'zh-tw'", lsAction
					, CUtility.ToSQL(m_ExpenseCode, "STRING")
					, m_LevelID
					, CUtility.ToSQL(m_ParentCode, "STRING")
					, CUtility.BoolToInt(m_HasSubItem)
					, "N" + CUtility.ToSQL(m_CName, "STRING")
					, CUtility.ToSQL(m_EName, "STRING")
					, CUtility.ToSQL(m_AreaID, "STRING")
					, CUtility.ToSQL(m_BUID, "STRING")
					, "N" + CUtility.ToSQL(m_Note, "STRING")
					, CUtility.ToSQL(m_LUPBY, "STRING")
					, CUtility.ToSQL(m_LUPDT, "DATE")
					, CUtility.ToSQL(m_NewCode, "STRING"));
        }

        // Only a connection created here is closed; the catch below does the same before
        // rethrowing.
        if (poDAL == null)
        {
          objDAL.CloseConn();
        }

				return true;
			}
			catch (Exception ex)
			{
        if (poDAL == null)
        {
          objDAL.CloseConn();
        }

				throw new Exception (ClassName+".Save:" + ex.Message);
			}
		}

    /// <summary>
    /// Deletes this object's row by its ExpenseCode and passes the given updater as an extra
    /// argument; the object's flags stay as they were.
    /// </summary>
    public bool Delete(string psLUpBy)
    {
      CDAL objDAL = new CDAL();
      try
      {
        objDAL.CmdType = CmdType.StoredProcedure;
        objDAL.ExecNonQuery("BExpenseCodeSelDel_sp", "'zh-tw'", "'DELETE'", "'" + SqlEscape(m_ExpenseCode) + "'", "'" + SqlEscape(psLUpBy) + "'");
      }
      catch (Exception ex)
      {
        throw new Exception(ClassName + ".Delete:" + ex.Message);
      }
      finally
      {
        objDAL.CloseConn();
      }
      return true;
    }

    /// <summary>
    /// Deletes by key without loading an object; the values are quoted through CUtility.Quote
    /// instead of SqlEscape.
    /// </summary>
    public static bool Delete(string psLUpBy, string psKey)
    {
      CDAL objDAL = new CDAL();
      try
      {
        objDAL.CmdType = CmdType.StoredProcedure;
        objDAL.ExecNonQuery("BExpenseCodeSelDel_sp", "'zh-tw'", "'DELETE'", CUtility.Quote(psKey), CUtility.Quote(psLUpBy));
      }
      catch (Exception ex)
      {
        throw new Exception(ClassName + ".Delete:" + ex.Message);
      }
      finally
      {
        objDAL.CloseConn();
      }
      return true;
    }
		#endregion
		
		#region " private method region"
		/// <summary>
		/// LevelID, HasSubItem and LUPDT keep their type defaults: 0, false and DateTime.MinValue.
		/// </summary>
		private void SetDefaultValue()
		{
			m_IsNewAdded=true;
			m_IsDeleted=false;
			//===Add Default Value===//
			
				m_ExpenseCode = "";
				m_ParentCode = "";
				m_CName = "";
				m_EName = "";
				m_AreaID = "";
				m_BUID = "";
				m_Note = "";
				m_LUPBY = "";
        m_NewCode = "";
    }

    /// <summary>
    /// Doubles single quotes so a value can sit inside a quoted SQL literal: a'b becomes a''b,
    /// which reads 'a''b' once wrapped in quotes. Null becomes an empty string.
    /// </summary>
    private static string SqlEscape(string psValue)
    {
      return psValue == null ? "" : psValue.Replace("'", "''");
    }
		
		/// <summary>
		/// Public so the collection loaders can fill new objects. It marks the object as stored and
		/// not deleted, so a later Save edits it. DBNull maps to an empty string, 0, false or
		/// DateTime.MinValue (Convert.ToDateTime of null), and strings are trimmed.
		/// </summary>
		public void DataFromSource(IDataReader pdr)
		{
			m_IsNewAdded=false;
			m_IsDeleted=false;

			m_ExpenseCode = (pdr["ExpenseCode"]==System.DBNull.Value? string.Empty: pdr["ExpenseCode"].ToString()).Trim();
			m_LevelID = Convert.ToInt32(pdr["LevelID"] == System.DBNull.Value? 0: pdr["LevelID"]);
			m_ParentCode = (pdr["ParentCode"]==System.DBNull.Value? string.Empty: pdr["ParentCode"].ToString()).Trim();
			// Convert.ToBoolean turns any nonzero numeric flag into true and also accepts a
			// boolean column.
			m_HasSubItem = Convert.ToBoolean(pdr["HasSubItem"] == System.DBNull.Value? 0: pdr["HasSubItem"]);
			m_CName = (pdr["CName"]==System.DBNull.Value? string.Empty: pdr["CName"].ToString()).Trim();
			m_EName = (pdr["EName"]==System.DBNull.Value? string.Empty: pdr["EName"].ToString()).Trim();
			m_AreaID = (pdr["AreaID"]==System.DBNull.Value? string.Empty: pdr["AreaID"].ToString()).Trim();
			m_BUID = (pdr["BUID"]==System.DBNull.Value? string.Empty: pdr["BUID"].ToString()).Trim();
			m_Note = (pdr["Note"]==System.DBNull.Value? string.Empty: pdr["Note"].ToString()).Trim();
			m_LUPBY = (pdr["LUPBY"]==System.DBNull.Value? string.Empty: pdr["LUPBY"].ToString()).Trim();
			m_LUPDT = Convert.ToDateTime(pdr["LUPDT"] == System.DBNull.Value? null: pdr["LUPDT"]);
			m_NewCode = m_ExpenseCode;
		}

    /// <summary>
    /// Returns CName when the first language argument is zh-tw in any letter case, or when none is
    /// given, and EName otherwise; for example, "ZH-TW" picks CName and "en" picks EName. The query
    /// reads a linked-server table, and errors pass through unwrapped after the connection is
    /// closed.
    /// </summary>
    public static string GetExpenseName(string psExpenseCodeID , params string[] psLang)
    {
       string strVAL="";
       string sSql;

        if (psLang.Length > 0)
        {
            if (psLang[0].ToLower() == "zh-tw")
                sSql = "select CName from orgchart_link.orgchart.dbo.bExpenseCode where expenseCode = '" + SqlEscape(psExpenseCodeID) + "'"; 
            else
                sSql = "select EName from orgchart_link.orgchart.dbo.bExpenseCode where expenseCode = '" + SqlEscape(psExpenseCodeID) + "'"; 
        }
        else {
            sSql = "select CName from orgchart_link.orgchart.dbo.bExpenseCode where expenseCode = '" + SqlEscape(psExpenseCodeID) + "'"; 
        }
       CDAL objDAL = new CDAL();
       try
       {
         objDAL.CmdType = CmdType.Text;
         strVAL = objDAL.ExecString(sSql);
       }
       finally
       {
         objDAL.CloseConn();
       }
       return strVAL;
   }
		#endregion

	}
	#endregion
}
