using System;
using System.Data;

namespace Org{
	//=================================
	//ClassName:CDeptLevel
	//Remark:Level setting of the org.tree
	//=================================
	public class CDeptLevel
	{		
		static public readonly string ClassName = "CDeptLevel";
		private const string msOrgDB = "FIHORGDB";
		//Private variables defined as database fields.
		private int m_LevelID;
		private string m_CName;
		private string m_EName;
		private string m_Note;
		private string m_LUpBy;
		private DateTime m_LUpDt;
		//State variables.
		private int m_NewCode;
		private bool m_IsNewAdded  ;
		private bool m_IsDeleted;		
		//CallerLanguage:zh-tw/en-us
		private string m_CallerLanguage;

		//Public propertys defined as database fields.
		public int LevelID 
		{
			get{return this.m_LevelID;}
			set{this.m_LevelID = value;}
		}
		public string CName 
		{
			get{return this.m_CName;}
			set{this.m_CName = value;}
		}
		public string EName 
		{
			get{return this.m_EName;}
			set{this.m_EName = value;}
		}
		public string Note 
		{
			get{return this.m_Note;}
			set{this.m_Note = value;}
		}
		public string LUpBy 
		{
			get{return this.m_LUpBy;}
			set{this.m_LUpBy = value;}
		}
		public DateTime LUpDt 
		{
			get{return this.m_LUpDt;}
			set{this.m_LUpDt = value;}
		}
		//State properties.
		public int NewCode
		{
			get{return this.m_NewCode;}
			set{this.m_NewCode=value;}
		}
		public bool IsNewAdded 
		{
			get{return this.m_IsNewAdded;}
			set{this.m_IsNewAdded=value;}
		}
		public bool IsDeleted
		{
			get{return this.m_IsDeleted;}
			set{this.m_IsDeleted=value;}
		}
		//CallerLanguage:zh-tw/en-us
		public string CallLanguage 
		{
			get{return this.m_CallerLanguage;}
			set{this.m_CallerLanguage = value;}
		}

		public CDeptLevel()
		{
			this.SetDefaultValue() ;
		}
		public CDeptLevel(int pnKey)
		{
			this.Load(pnKey);
		}

		//***************************************************
		//Name:Copy
		//Desc:Create a very simlar copy of this object.Notice,these two objects
		//     are totally 2 different things.
		//Return:Return the copy object.
		//Useage:CDeptLevel objNew = objOld.Copy();
		//***************************************************	
		public CDeptLevel Copy()
		{
			CDeptLevel obj = new CDeptLevel();
			obj.LevelID=this.m_LevelID;
			obj.CName = this.m_CName;
			obj.EName = this.m_EName;
			obj.Note=this.m_Note;
			obj.LUpBy=this.m_LUpBy;
			obj.LUpDt=this.m_LUpDt;
			obj.NewCode = this.NewCode;
			return obj;

		}

        //***************************************************
        //Name:Exists
        //Desc:Judge if this pkey has exist in database.
        //Input:pKey-- the prikeys we want to identify this instance uniquely.
        //Output:None.
        //Return:True if found.
        //Useage: CDeptLevel:Exists(Key)
        //***************************************************
        static public bool Exists(int pKey)
        {
            IDataReader loDataReader = null;

            bool lbFound = false;			    

            SecWiboDal.CDAL loDAL = new SecWiboDal.CDAL();

            try
            {
                loDAL.CmdType = SecWiboDal.CmdType.Text;
                loDataReader = loDAL.ExecReader("BDeptLevelSelDel_sp","'zh-tw'","'ONE'",pKey);
            
                if (loDataReader.Read())
                {
                    lbFound = true;
                }
            }
            catch(Exception ex)
            {
                throw new Exception(ClassName + ":Error occurred.-->" + ex.Message);
            }
            finally
            {
                if (loDataReader != null)
                {
                    if (!loDataReader.IsClosed) loDataReader.Close();
                    loDataReader.Dispose();
                }
                loDAL.CloseConn();
            }

            return lbFound;
        }

		//***************************************************
		//Name:Load
		//Desc:Load a packed object from database by specific prikeys.
		//Input:pKey-- the prikeys we want to identify this instance uniquely.
		//Output:None.
		//Return:True if found.
		//Useage: this.Load(pKey)
		//***************************************************
		public bool Load(int pKey)
		{
			IDataReader loDataReader = null;

			bool lbFound = false;			    

			SecWiboDal.CDAL loDAL = new SecWiboDal.CDAL();

			try
			{
				loDAL.CmdType = SecWiboDal.CmdType.Text;
				loDataReader = loDAL.ExecReader("BDeptLevelSelDel_sp","'zh-tw'","'ONE'",pKey);
			
				if (loDataReader.Read())
				{
					DataFromSource(loDataReader);
					lbFound = true;
				}
                else
                {
                    throw new Exception(ClassName + ".Load:Not found:" + pKey);
                }
			}
			catch(Exception ex)
			{
				throw new Exception(ClassName + ":Error occurred.-->" + ex.Message);
			}
			finally
			{
				if (loDataReader != null)
				{
					if (!loDataReader.IsClosed) loDataReader.Close();
					loDataReader.Dispose();
				}
				loDAL.CloseConn();
			}

			return lbFound;
		}

		//***************************************************
		//Name:LoadPage
		//Desc:Load a packed object from database by page.
		//Input:pnPageIndex-- the page index we want to get from database.
		// pnPageSize-- the page size we want to get from database.
		//Output:None.
		//Return:pooObjs
		//Useage: CDeptLevel:LoadPage(iPageIndex,iPageSize)
		//***************************************************
		static public CDeptLevels LoadPage(int pnPageIndex,int pnPageSize)
		{
			CDeptLevel obj;
			CDeptLevels pooObjs = null;
			
			IDataReader loDataReader = null;			    

			SecWiboDal.CDAL loDAL = new SecWiboDal.CDAL();

			try
			{
				pooObjs = new CDeptLevels();

				loDAL.CmdType = SecWiboDal.CmdType.Text;
				loDataReader = loDAL.ExecReader("BDeptLevelSelDel_sp","'zh-tw'","'PAGE'",pnPageIndex,pnPageSize);
						
				while (loDataReader.Read())
				{
					obj = new CDeptLevel();
					obj.DataFromSource(loDataReader);
					pooObjs.Add(obj);
					obj = null;
				}
			}
			catch(Exception ex)
			{
				throw new Exception(ClassName + ".LoadPage:" + ex.Message);
			}
			finally
			{
				if (loDataReader != null)
				{
					if (!loDataReader.IsClosed) loDataReader.Close();
					loDataReader.Dispose();
				}
				loDAL.CloseConn();
			}

			return pooObjs;
		}

		//***************************************************
		//Name:LoadBySql
		//Desc:Load a packed object from database by specific sql.
		//Input:psSql-- the sql we want to execute.
		//Output:None.
		//Return:pooObjs
		//Useage: CDeptLevel:LoadBySql(sSql)
		//***************************************************
		static public CDeptLevels LoadBySql(string psSql)
		{
			CDeptLevel obj;
			CDeptLevels pooObjs = null;
			
			IDataReader loDataReader = null;			    

			SecWiboDal.CDAL loDAL = new SecWiboDal.CDAL();

			try
			{
				pooObjs = new CDeptLevels();

				loDAL.CmdType = SecWiboDal.CmdType.Text;
				loDataReader = loDAL.ExecReader(psSql);
						
				while (loDataReader.Read())
				{
					obj = new CDeptLevel();
					obj.DataFromSource(loDataReader);
					pooObjs.Add(obj);
					obj = null;
				}
			}
			catch(Exception ex)
			{
				throw new Exception(ClassName + ".LoadBySql:" + ex.Message);
			}
			finally
			{
				if (loDataReader != null)
				{
					if (!loDataReader.IsClosed) loDataReader.Close();
					loDataReader.Dispose();
				}
				loDAL.CloseConn();
			}

			return pooObjs;
		}
		//***************************************************
		//Name:LoadAll
		//Desc:Load all objects from database.
		//Return:pooObjs
		//Useage: CDeptLevel:LoadAll()
		//***************************************************
		static public CDeptLevels LoadAll()
		{
			CDeptLevel obj;
			CDeptLevels pooObjs = null;
			
			IDataReader loDataReader = null;			    

			SecWiboDal.CDAL loDAL = new SecWiboDal.CDAL();

			try
			{
				pooObjs = new CDeptLevels();

				loDAL.CmdType = SecWiboDal.CmdType.Text;
				loDataReader = loDAL.ExecReader("BDeptLevelSelDel_sp","'zh-tw'","'ALL'");
						
				while (loDataReader.Read())
				{
					obj = new CDeptLevel();
					obj.DataFromSource(loDataReader);
					pooObjs.Add(obj);
					obj = null;
				}
			}
			catch(Exception ex)
			{
				throw new Exception(ClassName + ".LoadAll:" + ex.Message);
			}
			finally
			{
				if (loDataReader != null)
				{
					if (!loDataReader.IsClosed) loDataReader.Close();
					loDataReader.Dispose();
				}
				loDAL.CloseConn();
			}

			return pooObjs;
		}

		//***************************************************
        //Name:Save
        //Desc:Save this object to the database.
        //Input:poDAL-- if is not null,use this connection to do the sql.else we will
		//		         create a new connection.
        //Output:None.
        //Return:True if success.
        //Useage: this.Save(null)
        //***************************************************
        public bool Save(SecWiboDal.CDAL poDAL)
        {
			string sState = "";

			if (m_LevelID == 0)
				throw new Exception(ClassName + ".Save:Level ID can not be zero.");
            //Sql saving state.
			if (this.IsNewAdded)
			{
				if (this.IsDeleted)
					return true;
				else
					sState = "NEW";
			}
            else			
			{
				if (this.IsDeleted)
                    sState = "DELETE";
                else
				sState = "EDIT";
			}

            //Create new connection if necessory.
            SecWiboDal.CDAL loDAL;
            if (poDAL == null)
            {
                loDAL = new SecWiboDal.CDAL();
            }
            else
            {
                loDAL = poDAL;
            }

            //Exec the sql,fire if exception,close connection introduced.
            try
            {
				if (sState == "DELETE")
				{
					loDAL.CmdType = SecWiboDal.CmdType.Text;
					loDAL.ExecNonQuery("BDeptLevelSelDel_sp","'zh-tw'","'DELETE'",m_LevelID);                
				}
				else
				{
					loDAL.CmdType = SecWiboDal.CmdType.Text;
					loDAL.ExecNonQuery("BDeptLevelNewEdt_sp","'zh-tw'",sState,m_LevelID,"N" + SecWiboDal.CUtility.ToSQL(this.m_CName,"STRING"),SecWiboDal.CUtility.ToSQL(this.m_EName,"STRING"),"N" + SecWiboDal.CUtility.ToSQL(this.m_Note,"STRING"),SecWiboDal.CUtility.ToSQL(this.m_LUpBy,"STRING"),SecWiboDal.CUtility.ToSQL(this.m_LUpDt,"DATE"),SecWiboDal.CUtility.ToSQL(this.m_NewCode,"NUMBER"));
				}

				if (poDAL == null)
				{
					loDAL.CloseConn();
				}

                return true;
            }
            catch(Exception ex)
            {
                if (poDAL == null)
                {
                    loDAL.CloseConn();
                }

                throw new Exception(ClassName + ".Save:" + ex.Message);
            }
        }

		//***************************************************
		//Name:Delete
		//Desc:Delete this object from database.
		//Input:psLUpBy-- who called this.
		//Output:None.
		//Return:True if success.
		//Useage: this.Delete()
		//***************************************************
		public bool Delete(string psLUpBy)
		{			
			if (this.m_LevelID == 0)
				throw new Exception(ClassName + ".Delete:LevelID can not be empty.");

			SecWiboDal.CDAL loDAL = new SecWiboDal.CDAL();

			try
			{
				loDAL.CmdType = SecWiboDal.CmdType.Text;
				
				loDAL.ExecNonQuery("BDeptLevelSelDel_sp","'zh-tw'","'DELETE'",this.m_LevelID,SecWiboDal.CUtility.ToSQL(psLUpBy,"STRING"));
			}
			catch(Exception ex)
			{
				throw new Exception(ClassName + ".Delete:" + ex.Message);
			}
			finally 
			{
				loDAL.CloseConn();
			}
			return true;
		}


		//***************************************************
		//Name:Delete
		//Desc:Delete object from database by key
		//Input:psLUpBy-- who calls this method?
		//			pnKey- the key to be deleted.
        //Output:None.
        //Return:True if success.
        //Useage: CDeptLevel:Delete(sLUpBy,iKey)
        //***************************************************
		static public bool Delete(string psLUpBy,int pnKey)
		{			
			if (pnKey == 0)
				throw new Exception(ClassName + ".Delete:LevelID can not be empty.");

			SecWiboDal.CDAL loDAL = new SecWiboDal.CDAL();

			try
			{
				loDAL.CmdType = SecWiboDal.CmdType.Text;
				
				loDAL.ExecNonQuery("BDeptLevelSelDel_sp","'zh-tw'","'DELETE'",pnKey,SecWiboDal.CUtility.ToSQL(psLUpBy,"STRING"));
			}
			catch(Exception ex)
			{
				throw new Exception(ClassName + ".Delete:" + ex.Message);
			}
			finally 
			{
				loDAL.CloseConn();
			}
			return true;
		}

		//***************************************************
		//Name:SetDefaultValue
		//Desc:Set default value for this class.
		//Useage: SetDefaultValue()
		//***************************************************
		private void SetDefaultValue()
		{
			this.m_IsNewAdded = true;			
			this.m_IsDeleted = false;			
			
			this.m_CName = "";
			this.m_EName = "";
			this.m_Note = "";
			this.m_LUpBy = "";
			this.m_NewCode = 0;
		}
		
		//***************************************************
		//Name:DataFromSource
		//Desc:Pack(Load) data from data source to evaluate this instance.
		//Input:pdr--the reader positioned on the row to be loaded
		//Useage: DataFromSource(_DataReader)
		//***************************************************
		public void DataFromSource(IDataReader pdr)
		{
			this.m_IsNewAdded = false;
			this.m_IsDeleted = false;

			this.m_LevelID = Convert.ToInt32(pdr["LevelID"]==DBNull.Value?0:pdr["LevelID"]);
			this.m_CName = Convert.ToString(pdr["CName"]==DBNull.Value?string.Empty:pdr["CName"]);
			this.m_EName = Convert.ToString(pdr["EName"]==DBNull.Value?string.Empty:pdr["EName"]);
			this.m_Note = Convert.ToString(pdr["Note"]==DBNull.Value?string.Empty:pdr["Note"]);
			this.m_LUpBy = Convert.ToString(pdr["LUpBy"]==DBNull.Value?string.Empty:pdr["LUpBy"]);
			this.m_LUpDt = Convert.ToDateTime(pdr["LUpDt"]==DBNull.Value?null:pdr["LUpDt"]);
			this.NewCode = this.m_LevelID;
		}
	}
}
