/*
 * Builds a small organisation through the Org library, then reads it back for one employee. Two
 * levels are saved first, then two departments, then one supervisor linked to the top department,
 * then two employees. The departments are tied together by GUIDs that SaveDept builds as "guid-"
 * plus the code. The prints at the end all start from A002's department code and walk up through
 * its parent chain.
 */
using System;

namespace Org.Example
{
	//=================================
	//ClassName:Program
	//Remark:Saves a small organisation through the Org library, then prints what the library answers
	//       for one employee. Needs the setting FIHORGDB:
	//       bash run.sh dotnet run --project examples/OrgExample
	//=================================
	public class Program
	{
		public static void Main()
		{
			// The LevelID values 1 and 2 given to DIV1 and SEC1 below refer to these two levels.
			SaveLevel(1, "Division");
			SaveLevel(2, "Section");
			SaveDept("DIV1", "Manufacturing Division", "", 1);
			// SEC1's parent GUID matches the GUID that SaveDept gives DIV1, so DIV1 must keep its
			// "guid-" prefix for the chain to join.
			SaveDept("SEC1", "Assembly Section", "guid-DIV1", 2);

			//The supervisor of DIV1, linked to it as its supervisor (post type 1), is an employee too.
			CSupervisor loSupv = new CSupervisor();
			loSupv.SupvID = 1;
			loSupv.SupvEmployeeCode = "A001";
			loSupv.SupvName = "Chen";
			CDepartmentSupervisor loLink = new CDepartmentSupervisor();
			loLink.DeptGUID = "guid-DIV1";
			loLink.SupvID = 1;
			loLink.SupvPostTypeCode = 1;
			loSupv.DepartmentSupervisors = new CDepartmentSupervisors();
			loSupv.DepartmentSupervisors.Add(loLink);
			loSupv.Save(null);
			// A001 is the same code as the supervisor's SupvEmployeeCode, so that supervisor is
			// also an employee of DIV1.
			SaveEmployee("A001", "DIV1", "Wei", "Chen", "chen@example.com");
			SaveEmployee("A002", "SEC1", "Mei", "Lin", "lin@example.com");

			// The department code returned here is also accepted by the CDepartment constructor on
			// the next line.
			string lsDeptID = CEmployee.GetDeptID("A002");
			Console.WriteLine("Employee:            A002 " + CEmployee.GetEmployeeName("A002"));
			Console.WriteLine("Department:          " + lsDeptID + " " + new CDepartment(lsDeptID).EnName);
			// The chain is listed root first, so for SEC1 it reads DIV1,SEC1.
			Console.WriteLine("Department chain:    " + CDepartment.GetAllParentDeptCode(lsDeptID));
			// Level 1 is DIV1's level. The answer is the employee code of DIV1's post-type-1
			// supervisor, A001.
			Console.WriteLine("Supervisor, level 1: " + CEmployee.GetSupvID("A002", 1));
			Console.WriteLine("Supervisor e-mail:   " + CEmployee.GetSupvEmail("A002", 1));
		}

		private static void SaveLevel(int pnLevelID, string psEName)
		{
			CDeptLevel loLevel = new CDeptLevel();
			loLevel.LevelID = pnLevelID;
			loLevel.EName = psEName;
			loLevel.Save(null);
		}

		private static void SaveDept(string psDeptCode, string psEnName, string psParentGuid, int pnLevelID)
		{
			CDepartment loDept = new CDepartment();
			// The "guid-" prefix must match the parent GUIDs passed in by Main.
			loDept.GUID = "guid-" + psDeptCode;
			loDept.DeptCode = psDeptCode;
			loDept.EnName = psEnName;
			loDept.AdminParentDeptGuid = psParentGuid;
			loDept.LevelID = pnLevelID;
			loDept.Save(null);
		}

		private static void SaveEmployee(string psEmpID, string psDeptID, string psFirstName, string psLastName, string psEMail)
		{
			CEmployee loEmp = new CEmployee();
			loEmp.EmployeeID = psEmpID;
			loEmp.DeptID = psDeptID;
			loEmp.EFirstName = psFirstName;
			loEmp.ELastName = psLastName;
			loEmp.EMail = psEMail;
			loEmp.Status = true;
			loEmp.Save(null);
		}
	}
}
