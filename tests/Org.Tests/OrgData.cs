/*
 * Saves departments, supervisors and employees for the tests through the library's own classes and
 * returns the saved object. Names, e-mails and GUIDs are built from the code passed in, and the
 * tests assert these built values.
 */
using System;

namespace Org.Tests
{
	// Saves test rows through the library's own classes.
	internal static class OrgData
	{
		//SaveDept:a department whose GUID is "guid-" and its code.
		public static CDepartment SaveDept(string psDeptCode, string psParentGuid, int pnLevelID)
		{
			CDepartment loDept = new CDepartment();
			loDept.GUID = "guid-" + psDeptCode;
			loDept.DeptCode = psDeptCode;
			// GetDeptName and GetDeptNameString are checked against these two names.
			loDept.CnName = psDeptCode + "部";
			loDept.EnName = psDeptCode + " Dept";
			loDept.AdminParentDeptGuid = psParentGuid;
			loDept.LevelID = pnLevelID;
			loDept.Save(null);
			return loDept;
		}

		//SaveSupervisor:a supervisor, linked to the department of that GUID where one is given.
		public static CSupervisor SaveSupervisor(int pnSupvID, string psEmpID, string psDeptGuid, int pnPostTypeCode)
		{
			CSupervisor loSupv = new CSupervisor();
			loSupv.SupvID = pnSupvID;
			loSupv.SupvEmployeeCode = psEmpID;
			loSupv.SupvName = "Supervisor " + psEmpID;
			loSupv.Email = psEmpID + "@example.com";
			// A link is added only when a GUID is given. Passing null saves the supervisor alone.
			if (psDeptGuid != null)
			{
				CDepartmentSupervisor loLink = new CDepartmentSupervisor();
				loLink.DeptGUID = psDeptGuid;
				loLink.SupvID = pnSupvID;
				loLink.SupvPostTypeCode = pnPostTypeCode;
				loSupv.DepartmentSupervisors = new CDepartmentSupervisors();
				loSupv.DepartmentSupervisors.Add(loLink);
			}
			loSupv.Save(null);
			return loSupv;
		}

		/// <summary>
		/// Grade, position and assistant default to empty strings for employees that need none.
		/// </summary>
		public static CEmployee SaveEmployee(string psEmpID, string psDeptID, bool pbStatus, string psGradeID = "",
			string psPositionID = "", string psAssistantID = "")
		{
			CEmployee loEmp = new CEmployee();
			loEmp.EmployeeID = psEmpID;
			loEmp.DeptID = psDeptID;
			loEmp.CLastName = "王";
			loEmp.CFirstName = psEmpID;
			loEmp.EFirstName = "Ming";
			loEmp.ELastName = "Wang";
			loEmp.EMail = psEmpID + "@example.com";
			// The plain password is passed in. CheckLogin tests rely on the password "s3cret".
			loEmp.Password = "s3cret";
			loEmp.Status = pbStatus;
			loEmp.GradeID = psGradeID;
			loEmp.PositionID = psPositionID;
			loEmp.AssistantID = psAssistantID;
			// The fixed hire date is checked after loading.
			loEmp.InDate = new DateTime(2020, 1, 2);
			loEmp.Save(null);
			return loEmp;
		}
	}
}
