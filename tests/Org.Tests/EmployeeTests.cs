/*
 * Saves employees through OrgData and reads them back by ID, user ID, department, role and raw
 * SQL. It covers the FE variants, which see only employees in service, and logging in with the
 * stored password.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace Org.Tests
{
	// Employee records and login.
	public class EmployeeTests
	{
		[Fact]
		public void EmployeeIsSavedFoundLoadedEditedListedAndDeleted()
		{
			OrgData.SaveDept("ED901", "", 1);
			OrgData.SaveEmployee("E901", "ED901", true);
			OrgData.SaveEmployee("E902", "ED901", true);

			Assert.True(CEmployee.Exists("E901"));
			CEmployee loLoaded = new CEmployee("E901");
			// CDeptName comes from the department's CnName, which OrgData builds as the code plus
			// a suffix.
			Assert.Equal("ED901部", loLoaded.CDeptName);
			Assert.Equal(new DateTime(2020, 1, 2), loLoaded.InDate);
			CEmployee loByUserID = new CEmployee();
			Assert.True(loByUserID.Load(CEmployee.GetUserID("E901")));
			Assert.Equal("E901", loByUserID.EmployeeID);
			// An unknown employee ID gives -1 as the user ID.
			Assert.Equal(-1, CEmployee.GetUserID("NOBODY"));
			// The constructor does not throw for an ID that has not been saved, and Save then adds
			// the row.
			CEmployee loNew = new CEmployee("E903");
			loNew.EmployeeID = "E903";
			loNew.Save(null);
			Assert.True(CEmployee.Exists("E903"));
			loLoaded.EMail = "wang@example.com";
			loLoaded.Save(null);
			Assert.Equal("wang@example.com", new CEmployee("E901").EMail);

			Assert.Contains(CEmployee.LoadAll().Cast<CEmployee>(), o => o.EmployeeID == "E902");
			Assert.Contains(CEmployee.LoadPage(1, 1000).Cast<CEmployee>(), o => o.EmployeeID == "E902");
			Assert.Single(CEmployee.LoadBySql("select * from BEmployee_vw where EmployeeID = 'E901'"));
			DataTable loInDept = CEmployee.GetEmpsByDeptID("ED901").Tables[0];
			// Both employees of ED901 come back in ID order.
			Assert.Equal(new[] { "E901", "E902" }, loInDept.Rows.Cast<DataRow>().Select(r => (string)r["EmployeeID"]));
			// The role row is written with raw SQL, because no class in this test saves roles.
			new SecWiboDal.CDAL().ExecNonQuery("insert into BEmployeeRole values ('E901', 'HR_ADMIN')");
			Assert.Equal("HR_ADMIN", CEmployee.GetRoleByEmployeeID("E901").Tables[0].Rows[0]["RoleID"]);

			loLoaded.Delete("tester");
			CEmployee.Delete("tester", "E902");
			CEmployee.Delete("tester", "E903");
			Assert.False(CEmployee.Exists("E901"));
			Assert.False(CEmployee.Exists("E902"));
		}

		[Fact]
		public void SaveWithAnEmptyEmployeeIdThrowsTheClassMessage()
		{
			Exception loEx = Assert.Throws<Exception>(() => new CEmployee().Save(null));
			Assert.Equal("CEmployee.Save:EmployeeID can not be empty.", loEx.Message);
		}

		[Fact]
		public void FeFormsSeeEmployeesInServiceAndDelTakesOneOutOfService()
		{
			OrgData.SaveEmployee("E911", "ED902", true);
			// E912 is saved with Status false, so the FE methods skip it while Exists still finds
			// it.
			OrgData.SaveEmployee("E912", "ED902", false);

			Assert.True(CEmployee.ExistsFE("E911"));
			Assert.False(CEmployee.ExistsFE("E912"));
			Assert.True(CEmployee.Exists("E912"));
			Assert.Contains(CEmployee.LoadAllFE().Cast<CEmployee>(), o => o.EmployeeID == "E911");
			Assert.DoesNotContain(CEmployee.LoadAllFE().Cast<CEmployee>(), o => o.EmployeeID == "E912");
			Assert.DoesNotContain(CEmployee.LoadPageFE(1, 1000).Cast<CEmployee>(), o => o.EmployeeID == "E912");

			// Del takes the employee out of service by clearing Status. The row itself stays.
			new CEmployee().Del("E911");
			Assert.False(CEmployee.ExistsFE("E911"));
			Assert.True(CEmployee.Exists("E911"));
			Assert.False(new CEmployee("E911").Status);
		}

		[Fact]
		public void CheckLoginAndCheckUserExist()
		{
			OrgData.SaveEmployee("E921", "ED902", true);

			Assert.True(CEmployee.CheckLogin("E921", "s3cret"));
			Assert.False(CEmployee.CheckLogin("E921", "wrong"));
			Assert.False(CEmployee.CheckLogin("E921", ""));
			//The password is kept as a salted hash, and an edit keeps it.
			CEmployee loEmp = new CEmployee("E921");
			Assert.DoesNotContain("s3cret", loEmp.Password);
			// The saved hash, not the plain password, is loaded here. Saving the loaded employee
			// again must keep the login working.
			loEmp.Save(null);
			Assert.True(CEmployee.CheckLogin("E921", "s3cret"));
			Assert.True(CEmployee.CheckUserExist("E921"));
			Assert.False(CEmployee.CheckUserExist("NOBODY"));
		}
	}
}
