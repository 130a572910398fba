/*
 * Maps rows of the BGrade table to CGrade objects and writes them back through the CDAL data
 * layer. Every database method opens its own CDAL, except Save when it is given one, and runs one
 * of two stored procedures as text commands: BGradeSelDel_sp with an action word (ONE, PAGE, ALL,
 * DELETE), or BGradeNewEdt_sp with NEW or EDIT. Rows always pass through DataFromSource, which
 * marks the object as loaded, so Save later sends EDIT or DELETE rather than NEW. The IsNewAdded
 * and IsDeleted flags together pick the action Save performs. CGrades is a typed list of CGrade,
 * and CGradesEnumerator lets foreach over it yield CGrade values without casts.
 */
using System;
using System.Data;
using SecWiboDal;
namespace Org
{
/// <summary>
///Program:  Grade (Grade)單檔
///         對應到 Table「BGrade」的一個資料列
/// </summary>
 public class CGrade
 {
    /// <summary>
    /// Prefixed to every exception message this class throws, so wrapped errors read like
    /// "CGrade.Load:...".
    /// </summary>
    public static readonly string ClassName = "CGrade";            

    private const string msOrgDB = "FIHORGDB";

    //==================================================================
    // Class properties
    //==================================================================
    private string  m_GradeID;
    private string  m_CName;    
    private string  m_EName;     
    private int     m_LevelNo;     
    private string  m_Note;        
    private string  m_LUpBy;       
    private DateTime  m_LUpDt;      
    private string  m_NewCode;     
    /// <summary>
    /// True for objects built by the default constructor and false once DataFromSource has filled
    /// them; Save sends NEW only while this is true.
    /// </summary>
    private bool    m_IsNewAdded;  
    private bool    m_IsDeleted;  
    private string m_CallerLanguage;
    
    public string GradeID
    {
      get { return m_GradeID;} set { m_GradeID = value;}
    }
    
    public string CName
    {
      get { return m_CName;} set { m_CName = value;}
    }
    
    public string EName
    {
      get { return m_EName;} set { m_EName = value;}
    }
    
    public int LevelNo
    {
      get { return m_LevelNo;} set { m_LevelNo = value;}
    }
    
    public string Note
    {
      get { return m_Note;} set { m_Note = value;}
    }
    
    public string LUpBy
    {
      get { return m_LUpBy;} set { m_LUpBy = value;}
    }
    
    public DateTime LUpDt
    {
      get { return m_LUpDt;} set { m_LUpDt = value;}
    }

    public string NewCode
    {
      get { return m_NewCode;} set {m_NewCode = value;}
    }

    public bool IsNewAdded
    {
      get { return m_IsNewAdded;} set { m_IsNewAdded = value;}
    }

    /// <summary>
    /// Flag for whether the object is deleted or not.
    /// </summary>
    public bool IsDeleted
    {
        get { return m_IsDeleted; }
        set { m_IsDeleted = value; }
    }
    public string CallLanguage
    {
        get { return m_CallerLanguage; }
        set
        {
            // A null value throws here before any check, and the stored value is always lower
            // case, so "ZH-TW" is kept as "zh-tw".
            string sLang = value.ToLower();
            if (CUtility.InList(sLang, new string[] { "zh-tw", "zh-cn", "en-us" }))
            {
                m_CallerLanguage = sLang;
            }
            else
            {
                // The field falls back to en-us before the throw, so a caller that catches the
                // exception still finds a usable language.
                m_CallerLanguage = "en-us";
                throw new Exception(ClassName + ".CallLanguage:" + value + ",Language value is error or not supported.");
            }
        }

    }


    //==================================================================
    // Construct Function
    //==================================================================

    /// <summary>
    /// New CGrade
    /// </summary>
    public CGrade()
    {
      // Leaves LevelNo at 0 and LUpDt at DateTime.MinValue, since SetDefaultValue does not set
      // them.
      SetDefaultValue();
    }
    //---------------------
    public CGrade(string psKey)
    {
        // Does not call SetDefaultValue; Load fills every field and clears IsNewAdded, and it
        // throws when the key is not found.
        Load(psKey);
    }

    //--------------------------
    /// <summary>
    /// Clone the object without reference
    /// </summary>
    /// <returns></returns>
    public CGrade Copy()
    {
      // The default constructor marks the copy as new and not deleted, and Copy does not copy
      // those two flags, so saving a copy sends NEW.
      CGrade oNewObj = new CGrade();
      
      oNewObj.GradeID = m_GradeID;
      
      oNewObj.CName = m_CName;
      
      oNewObj.EName = m_EName;
      
      oNewObj.LevelNo = m_LevelNo;
      
      oNewObj.Note = m_Note;
      
      oNewObj.LUpBy = m_LUpBy;
      
      oNewObj.LUpDt = m_LUpDt;

      oNewObj.NewCode = NewCode;
      return oNewObj;
    }

    //==================================================================
    // DBOperations
    //==================================================================
    public static bool Exists(string pKey)
    {
        IDataReader dr = null;
        bool bExists = false;
        CDAL DAL = new CDAL();
        pKey = CUtility.ToSQL(pKey, "STRING");

        try
        {
            DAL.CmdType = CmdType.Text;
            // Each literal argument carries its own single quotes because the command type is
            // text; any row returned counts as existing.
            dr = DAL.ExecReader("BGradeSelDel_sp", "'zh-tw'", "'ONE'", pKey);
            if (dr.Read())
            {               
                bExists = true;
            }
        }
        catch (Exception ex)
        {
            throw new Exception(ClassName + ":Error occurred.-->" + ex.Message);
        }
        finally
        {
            if (dr != null)
            {
                if (!dr.IsClosed)
                    dr.Close();
                dr.Dispose();
            }
            DAL.CloseConn();
        }
        return bExists;
    }

    /// <summary>
    /// Query database to load this object.
    /// </summary>
    /// <returns>true when loaded.</returns>
    public bool Load(string pKey)
    {
        IDataReader dr = null;
        bool bLoaded = false;
        CDAL DAL = new CDAL();
        pKey = CUtility.ToSQL(pKey, "STRING");
        try
        {          
            DAL.CmdType = CmdType.Text;
            // Asks the same ONE action as Exists; the first row alone is read.
            dr = DAL.ExecReader("BGradeSelDel_sp", "'zh-tw'", "'ONE'", pKey);
            if (dr.Read())
            {
                DataFromSource(dr);              
                bLoaded = true;             
            }
            else
            {
                // This throw is caught just below and wrapped again, so a missing key surfaces as
                // "CGrade.Load:Error occurred.-->CGrade.Load:Not found : key". The method
                // therefore never returns false.
                throw new Exception(ClassName + ".Load:Not found : "+pKey);
            }
        }
        catch (Exception ex)
        {
            throw new Exception(ClassName + ".Load:Error occurred.-->" + ex.Message);
        }
        finally
        {
            if (dr != null)
            {
                if (!dr.IsClosed)
                    dr.Close();
                dr.Dispose();
            }
            DAL.CloseConn();
        }
        return bLoaded;
    }
    //--------------------
    public static CGrades LoadPage(int pnPageIndex, int pnPageSize)
    {
        CGrade doData;
        CGrades dcmData = null;
        IDataReader dr = null;
        CDAL DAL = new CDAL();        

        try
        {
            dcmData = new CGrades();
            DAL.CmdType = CmdType.Text;
            // Page index and size go to the procedure unquoted as numbers; no rows gives an empty
            // collection, not null.
            dr = DAL.ExecReader("BGradeSelDel_sp", "'zh-tw'", "'PAGE'", pnPageIndex, pnPageSize);
            while (dr.Read())
            {
                doData = new CGrade();
                doData.DataFromSource(dr);
                dcmData.Add(doData);
                doData = null;
            }           	
        }
        catch (Exception ex)
        {
            throw new Exception(ClassName+".LoadPage:" + ex.Message);
        }
        finally
        {
            if (dr != null)
            {
                if (!dr.IsClosed)
                    dr.Close();
                dr.Dispose();
            }
            DAL.CloseConn();
        }
        return dcmData;
    }
    //----------------------
    public static CGrades LoadBySql(string psSql)
    {
        CGrade doData;
        CGrades dcmData = null;
        IDataReader dr = null;
        CDAL DAL = new CDAL();        

        try
        {
            dcmData = new CGrades();
            DAL.CmdType = CmdType.Text;
            // Runs the caller's text as given; the result must carry every column that
            // DataFromSource reads, or the reader's column lookup fails and the error is rewrapped
            // as LoadBySql.
            dr = DAL.ExecReader(psSql);
            while (dr.Read())
            {
                doData = new CGrade();
                doData.DataFromSource(dr);
                dcmData.Add(doData);
                doData = null;
            }           	
        }
        catch (Exception ex)
        {
            throw new Exception(ClassName+".LoadBySql:" + ex.Message);
        }
        finally
        {
            if (dr != null)
            {
                if (!dr.IsClosed)
                    dr.Close();
                dr.Dispose();
            }
            DAL.CloseConn();
        }
        return dcmData;
    }
    //--------------------
    public static CGrades LoadAll()
    {
        CGrade doData;
        CGrades dcmData = null;
        IDataReader dr = null;
        CDAL DAL = new CDAL();        

        try
        {
            dcmData = new CGrades();
            DAL.CmdType = CmdType.Text;
            dr = DAL.ExecReader("BGradeSelDel_sp", "'zh-tw'", "'ALL'");
            while (dr.Read())
            {
                doData = new CGrade();
                doData.DataFromSource(dr);
                dcmData.Add(doData);
                doData = null;
            }           	
        }
        catch (Exception ex)
        {
            throw new Exception(ClassName+".LoadAll:" + ex.Message);
        }
        finally
        {
            if (dr != null)
            {
                if (!dr.IsClosed)
                    dr.Close();
                dr.Dispose();
            }
            DAL.CloseConn();
        }
        return dcmData;
    }
 

    //--------------------
    /// <summary>
    /// Save this object to database.
    /// </summary>
    /// <returns>true for success.</returns>
    public bool Save(CDAL poDAL)
    {
      string sTransType = "";
      // An object from the default constructor has an empty GradeID, so it must be given a key
      // before saving.
      if (m_GradeID.Length == 0)
      {
        throw new Exception(ClassName + ".Save:GradeID can not be empty.");
      }

      if (IsNewAdded)
      {
          // An object added and then deleted before any save never reached the database, so there
          // is nothing to send.
          if (IsDeleted) return true;  //added and then delete, do nothing.
          sTransType = "NEW";       
      }
      else if (IsDeleted)
          sTransType = "DELETE";
      else
          sTransType = "EDIT";
      
      CDAL DAL;
      // When the caller passes a CDAL it keeps ownership of the connection, so the connection is
      // closed below only when this method created it.
      if (poDAL == null)
      {
          DAL = new CDAL();
      }
      else
      {
          DAL = poDAL;
      }      
      
      try
      {
        if (sTransType == "DELETE")
        {
            DAL.CmdType = CmdType.Text;
            // This delete path sends only the key, while both Delete methods also send the updater
            // name.
            DAL.ExecNonQuery("BGradeSelDel_sp", "'zh-tw'", "'DELETE'", CUtility.ToSQL(m_GradeID, "STRING"));
        }
        else
        {
            DAL.CmdType = CmdType.Text;
            // CName and Note are prefixed with N, the T-SQL marker for a Unicode string literal,
            // so Chinese text survives; NewCode is sent as well, and after a load it holds the
            // GradeID that was read.
            DAL.ExecNonQuery("BGradeNewEdt_sp", "'zh-tw'"
                , sTransType
                , CUtility.ToSQL(m_GradeID, "STRING")
                , "N"+CUtility.ToSQL(m_CName, "STRING")
                , CUtility.ToSQL(m_EName, "STRING")
                , m_LevelNo
                , "N"+CUtility.ToSQL(m_Note, "STRING")
                , CUtility.ToSQL(m_LUpBy, "STRING")
                , CUtility.ToSQL(m_LUpDt, "DATE")
                , CUtility.ToSQL(m_NewCode, "STRING")
                );
        }
        if (poDAL == null)
        {
            DAL.CloseConn();
        }
        return true;
      }
      catch (Exception ex)
      {
        if (poDAL == null)
        {
            DAL.CloseConn();
        }
        throw new Exception(ClassName + ".Save:" + ex.Message);
      }
   }
    //--------------------------
    /// <summary>
    /// 只能Delete自己
    /// </summary>
    public bool Delete(string psLUpBy)
    {

        // Deletes by this object's key at once, without touching IsDeleted, and quotes the key
        // with Quote rather than ToSQL.
        if (m_GradeID.Length == 0)
            throw new Exception(ClassName + ".Delete:GradeID can not be empty.");

        CDAL DAL = new CDAL();      
        try
        {
            DAL.CmdType = CmdType.Text;
            DAL.ExecNonQuery("BGradeSelDel_sp", "'zh-tw'", "'DELETE'", CUtility.Quote(m_GradeID), CUtility.Quote(psLUpBy));
        }
        catch (Exception ex)
        {
            throw new Exception(ClassName + ".Delete:" + ex.Message);
        }
        finally
        {
            DAL.CloseConn();
        }
        return true;
    }
    //------------------
    public static bool Delete(string psLUpBy, string psKey)
    {

        // A null key throws NullReferenceException here instead of the message below.
        if (psKey.Length == 0)
            throw new Exception(ClassName + ".Delete:GradeID can not be empty.");

       CDAL DAL = new CDAL();      
        try
        {          
            DAL.CmdType = CmdType.Text;
            psKey=CUtility.ToSQL(psKey,"STRING");
            DAL.ExecNonQuery("BGradeSelDel_sp", "'zh-tw'", "'DELETE'", psKey, CUtility.Quote(psLUpBy));
        }
        catch (Exception ex)
        {
            throw new Exception(ClassName + ".Delete:" + ex.Message);
        }
        finally
        {
            DAL.CloseConn();
        }
        return true;
    }



 
    public static string GetGradeName(string psGradeID, params string [] psLang)
	{
        string sName = ""; 
        CGrade doData;
            if (psGradeID == "")
                return "";
       
            // Costs two queries for a found key: Exists, then Load through the keyed constructor;
            // a key that is not found returns "" instead of throwing.
            if (!Exists(psGradeID))
                return "";

            doData = new CGrade(psGradeID);
            // Only the first language is read: "zh-TW" gives CName, "en-us" or any other value
            // gives EName, and no argument gives CName.
            if (psLang.Length > 0)
            {
                if (psLang[0].ToLower() == "zh-tw")
                    sName = doData.CName;
                else
                    sName = doData.EName;

            }
            else
            {
                sName = doData.CName;
            }

        return sName;
    }

    private void SetDefaultValue()
    {
      // Marks the object as new so that Save sends NEW, and sets the strings to "" so the Length
      // checks in Save and Delete do not hit null.
      m_IsNewAdded = true;
      m_IsDeleted = false;
      
      m_GradeID = "";
      
      m_CName = "";
      
      m_EName = "";
      
      m_Note = "";
      
      m_LUpBy = "";

      m_NewCode = "";
    }

    public void DataFromSource(IDataReader pdr)
    {
      // Rows from the database are existing records, so both flags are cleared and Save sends EDIT
      // unless the object is deleted.
      m_IsNewAdded = false;
      m_IsDeleted = false;

      m_GradeID = Convert.ToString((pdr["GradeID"] != DBNull.Value) ? pdr["GradeID"] : String.Empty);
      
      m_CName = Convert.ToString((pdr["CName"] != DBNull.Value) ? pdr["CName"] : String.Empty);
      
      m_EName = Convert.ToString((pdr["EName"] != DBNull.Value) ? pdr["EName"] : String.Empty);
      
      // A DBNull level becomes 0 before conversion.
      m_LevelNo = Convert.ToInt32((pdr["LevelNo"]!=DBNull.Value)?pdr["LevelNo"] : 0);
      
      m_Note = Convert.ToString((pdr["Note"] != DBNull.Value) ? pdr["Note"] : String.Empty);
      
      m_LUpBy = Convert.ToString((pdr["LUpBy"] != DBNull.Value) ? pdr["LUpBy"] : String.Empty);
      
      // A DBNull date passes null to Convert.ToDateTime, which returns DateTime.MinValue.
      m_LUpDt = Convert.ToDateTime((pdr["LUpDt"]!=DBNull.Value)?pdr["LUpDt"] : null);

      // Sets NewCode to the key just read, so it matches GradeID until a caller changes one of
      // them.
      NewCode = m_GradeID;
    }
 }

/// <summary>
/// The collection of CGrade.
/// </summary>
public class CGrades : System.Collections.CollectionBase
{
	/// <summary>
	/// Starts empty; CollectionBase keeps the items in its inner list.
	/// </summary>
	public CGrades()
	{}

	public CGrades(CGrades objs)
	{
		// Adds the same CGrade references, not copies, so changes through either collection show
		// in both.
		AddRange(objs);
	}

	public CGrades(CGrade[] arrObj)
	{
		AddRange(arrObj);
	}
	
	/// <summary>
	/// Item accessor
	/// </summary>
	public CGrade this[int index]
	{
		// Casts whatever CollectionBase stores; an index outside 0..Count-1 throws
		// ArgumentOutOfRangeException.
		get { return (CGrade)List[index]; }
	}

  	public bool Contains(CGrade obj)
	{
		// Compares by reference, since CGrade does not override Equals, so a Copy of an item is
		// not found.
		return List.Contains(obj);
	}
	
	public int IndexOf(CGrade obj)
	{
		return List.IndexOf(obj);
	}
	
	public int Add(CGrade obj)
	{
		return List.Add(obj);
	}
	
	public void AddRange(CGrades objs)
	{
		for(int i=0; i<objs.Count; i++) {
			// Reads the other collection's inner list directly and adds each item in order.
			Add((CGrade)objs.List[i]);
		}
	}
	
	public void AddRange(CGrade[] arrObj)
	{
		for(int i=0; i<arrObj.Length; i++) {
			Add(arrObj[i]);
		}
	}
	
	public void Insert(int index, CGrade obj)
	{
		List.Insert(index, obj);
	}
	
	public void Remove(CGrade obj)
	{
		List.Remove(obj); 
	}
	
	public void CopyTo(CGrade[] arrObj, int index)
	{
		List.CopyTo(arrObj,index);
	}
	
	/// <summary>
	/// Hides CollectionBase.GetEnumerator so that foreach over a variable typed CGrades gets typed
	/// CGrade items.
	/// </summary>
	public new CGradesEnumerator GetEnumerator()
    {
        return new CGradesEnumerator(this);
    }

    
}

public class CGradesEnumerator : System.Collections.IEnumerator
{
	private System.Collections.IEnumerator _enumerator;
	private System.Collections.IEnumerable _temp;
	
	/// <summary>
	/// Goes through IEnumerable so that it gets CollectionBase's own list enumerator and not this
	/// class's typed one.
	/// </summary>
	public CGradesEnumerator(CGrades mappings)
	{
		_temp = ((System.Collections.IEnumerable)(mappings));
		_enumerator = _temp.GetEnumerator();
	}
	
	public CGrade Current
	{
		// Holds the same values as the untyped Current, cast to CGrade; reading it before the
		// first MoveNext or after the end throws.
		get { return ((CGrade)(_enumerator.Current)); }
	}
		
	object System.Collections.IEnumerator.Current
	{
		get { return _enumerator.Current; }
	}
	
	public bool MoveNext()
	{			
		// Changing the collection during enumeration makes this call throw
		// InvalidOperationException, since the items are held in an ArrayList.
		return _enumerator.MoveNext();
	}

	bool System.Collections.IEnumerator.MoveNext()
	{
		return _enumerator.MoveNext();
	}
	
	public void Reset()
	{
		// Returns to the position before the first item, so MoveNext must be called again before
		// Current is read.
		_enumerator.Reset();
	}
	
	void System.Collections.IEnumerator.Reset()
	{
		_enumerator.Reset();
	}
}
}
