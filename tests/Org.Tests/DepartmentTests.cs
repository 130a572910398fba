/*
 * Runs each department, supervisor, link and co-supervisor class against the shared database. Each
 * test saves its own rows, with codes in the 9100–9400 range, through the library. It checks what
 * loads back, then deletes those rows and checks with Exists that they are gone. Saves, loads and
 * deletes always go through the classes themselves. The only other route is LoadBySql, which takes
 * raw SQL.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace Org.Tests
{
	// Departments, supervisors, their links, co-supervisors.
	public class DepartmentTests
	{
		[Fact]
		public void DepartmentIsSavedWithASupervisorLinkListedInTheTreeAndDeletedWithItsLinks()
		{
			// The null GUID saves supervisor 9101 without a link. The link is instead attached to
			// the department below and saved with it.
			OrgData.SaveSupervisor(9101, "S9101", null, 0);
			CDepartment loDept = new CDepartment();
			loDept.GUID = "guid-D9101";
			loDept.DeptCode = "D9101";
			loDept.EnName = "Finance";
			CDepartmentSupervisor loLink = new CDepartmentSupervisor();
			loLink.DeptGUID = "guid-D9101";
			loLink.SupvID = 9101;
			loLink.SupvPostTypeCode = 1;
			loDept.DepartmentSupervisors = new CDepartmentSupervisors();
			loDept.DepartmentSupervisors.Add(loLink);
			loDept.Save(null);
			// No GUID is set on the child. The assertion at the GUID read below shows that Save
			// fills in a non-empty one.
			CDepartment loChild = new CDepartment();
			loChild.DeptCode = "D9102";
			loChild.AdminParentDeptGuid = "guid-D9101";
			loChild.Save(null);

			Assert.True(CDepartment.Exists("D9101"));
			// The constructor accepts a department code here, and a GUID a few lines below.
			CDepartment loLoaded = new CDepartment("D9101");
			Assert.Equal("guid-D9101", loLoaded.Copy().GUID);
			loLoaded.EnName = "Finance & Accounts";
			loLoaded.IsActive = true;
			loLoaded.Save(null);
			Assert.True(new CDepartment("D9101").IsActive);
			Assert.Equal("Finance & Accounts", new CDepartment("guid-D9101").EnName);
			string lsChildGuid = new CDepartment("D9102").GUID;
			Assert.NotEqual("", lsChildGuid);

			Assert.Contains(CDepartment.LoadAll().Cast<CDepartment>(), o => o.DeptCode == "D9102");
			Assert.Contains(CDepartment.LoadPage(1, 1000).Cast<CDepartment>(), o => o.DeptCode == "D9102");
			// Raw SQL with no arguments runs exactly as written.
			Assert.Equal("guid-D9101", CDepartment.LoadBySql("select * from Department where DeptCode = 'D9102'")[0].AdminParentDeptGuid);
			string[] lsTree = CDepartment.LoadDepartmentTree().Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["DeptCode"]).ToArray();
			// In the tree, a parent comes before its child.
			Assert.True(Array.IndexOf(lsTree, "D9101") < Array.IndexOf(lsTree, "D9102"));
			loLoaded.LoadDepartmentSupervisor(loLoaded.GUID);
			Assert.Equal(9101, loLoaded.DepartmentSupervisors[0].SupvID);

			// Setting IsDeleted and then calling Save deletes the row. The static Delete takes a
			// user name and a GUID.
			loLoaded.IsDeleted = true;
			loLoaded.Save(null);
			CDepartment.Delete("tester", lsChildGuid);
			Assert.False(CDepartment.Exists("D9101"));
			Assert.False(CDepartment.Exists("D9102"));
			// Exists here takes a supervisor's employee code. The result shows that deleting the
			// department also removed its supervisor link.
			Assert.False(CDepartmentSupervisor.Exists("S9101"));
		}

		[Fact]
		public void SaveOfAnEditedDepartmentWithAnEmptyGuidThrowsTheClassMessage()
		{
			CDepartment loDept = new CDepartment();
			// A department marked as already saved but with an empty GUID must throw this exact
			// message.
			loDept.IsNewAdded = false;
			Exception loEx = Assert.Throws<Exception>(() => loDept.Save(null));
			Assert.Equal("CDepartment.Save:GUID can not be empty.", loEx.Message);
		}

		[Fact]
		public void SupervisorIsSavedWithADepartmentLinkListedAndDeletedWithIt()
		{
			OrgData.SaveDept("D9201", "", 1);
			// Supervisor 9201 is linked to D9201 as post type 1. Supervisor 9202 has no link.
			OrgData.SaveSupervisor(9201, "S9201", "guid-D9201", 1);
			OrgData.SaveSupervisor(9202, "S9202", null, 0);

			Assert.True(CSupervisor.Exists("S9201"));
			CSupervisor loLoaded = new CSupervisor();
			Assert.True(loLoaded.Load(9201));
			// The e-mail loaded back is the one OrgData built from the employee code.
			Assert.Equal("S9201@example.com", loLoaded.Email);
			Assert.Contains(CSupervisor.LoadAll().Cast<CSupervisor>(), o => o.SupvID == 9202);
			Assert.Contains(CSupervisor.LoadPage(1, 1000).Cast<CSupervisor>(), o => o.SupvID == 9202);
			Assert.Equal("S9202", CSupervisor.LoadBySql("select * from Supervisor where SupvID = 9202")[0].SupvEmployeeCode);
			loLoaded.LoadDepartmentSupervisor(9201);
			Assert.Equal("guid-D9201", loLoaded.DepartmentSupervisors[0].DeptGUID);

			loLoaded.IsDeleted = true;
			loLoaded.Save(null);
			CSupervisor.Delete("tester", 9202);
			Assert.False(CSupervisor.Exists("S9201"));
			Assert.False(new CSupervisor().Load(9202));
			// Deleting supervisor 9201 also removed its link rows.
			Assert.Empty(CDepartmentSupervisor.LoadBySql("select * from DepartmentSupervisor where SupvID = 9201"));
		}

		[Fact]
		public void AFailingLinkRollsTheSupervisorBack()
		{
			CSupervisor loSupv = new CSupervisor();
			loSupv.SupvID = 9211;
			loSupv.SupvEmployeeCode = "S9211";
			CDepartmentSupervisor loLink = new CDepartmentSupervisor();
			// The link claims to be saved already but has no DepartmentSupervisorID, so saving it
			// fails. Contains is used because the message may be wrapped. Exists then shows that
			// the supervisor saved in the same call was not kept.
			loLink.IsNewAdded = false;
			loSupv.DepartmentSupervisors = new CDepartmentSupervisors();
			loSupv.DepartmentSupervisors.Add(loLink);

			Exception loEx = Assert.Throws<Exception>(() => loSupv.Save(null));
			Assert.Contains("DepartmentSupervisorID can not be empty.", loEx.Message);
			Assert.False(CSupervisor.Exists("S9211"));
		}

		[Fact]
		public void LinkIsSavedFoundLoadedResolvedAndDeleted()
		{
			OrgData.SaveDept("D9301", "", 1);
			OrgData.SaveSupervisor(9301, "S9301", null, 0);
			CDepartmentSupervisor loLink = new CDepartmentSupervisor();
			loLink.DeptGUID = "guid-D9301";
			loLink.SupvID = 9301;
			loLink.AuthorizedRankID = 3;
			// This link is saved directly, without a supervisor or department around it.
			loLink.Save(null);

			Assert.True(CDepartmentSupervisor.Exists("S9301"));
			// The link's ID is assigned on save, so it is read back through SQL.
			int lnID = CDepartmentSupervisor.LoadBySql("select * from DepartmentSupervisor where SupvID = 9301")[0].DepartmentSupervisorID;
			CDepartmentSupervisor loLoaded = new CDepartmentSupervisor();
			Assert.True(loLoaded.Load(lnID));
			Assert.Equal(3, loLoaded.AuthorizedRankID);
			// The Department property turns DeptGUID into the department row.
			Assert.Equal("D9301", loLoaded.Department.DeptCode);
			loLoaded.SupvPostTitleCode = 6;
			loLoaded.Save(null);
			loLoaded.Load(lnID);
			Assert.Equal(6, loLoaded.SupvPostTitleCode);

			CDepartmentSupervisors loLinks = new CDepartmentSupervisors();
			loLinks.AddRange(new[] { loLoaded, new CDepartmentSupervisor() });
			// Two items are added, with orders 1 and 2. FindByOrder(1) returns the first one, and
			// the next order is 3.
			Assert.Same(loLoaded, loLinks.FindByOrder(1));
			Assert.Equal(3, loLinks.NextAddedOrder);

			CDepartmentSupervisor.Delete("tester", lnID);
			Assert.False(CDepartmentSupervisor.Exists("S9301"));
			// An ID of zero is refused with the class's own message.
			Exception loEx = Assert.Throws<Exception>(() => CDepartmentSupervisor.Delete("tester", 0));
			Assert.Equal("CDepartmentSupervisor.Delete:DepartmentSupervisorID can not be empty.", loEx.Message);
		}

		[Fact]
		public void CoSupervisorRecordIsSavedLoadedEditedListedAndDeletedByEachDelete()
		{
			OrgData.SaveDept("D9401", "", 1);
			OrgData.SaveEmployee("E9401", "D9401", true);
			// D9402 and D9403 are never saved as departments in this test, yet their co-supervisor
			// records still save and load.
			foreach (string lsDeptID in new[] { "D9401", "D9402", "D9403" })
			{
				CDeptCOSupv loRecord = new CDeptCOSupv();
				loRecord.DeptID = lsDeptID;
				loRecord.SupvID = "E9401";
				loRecord.COEarlier = true;
				loRecord.Save(null);
			}

			Assert.True(CDeptCOSupv.Exists("D9401"));
			CDeptCOSupv loLoaded = new CDeptCOSupv("D9401");
			Assert.True(loLoaded.COEarlier);
			Assert.Equal("D9401", loLoaded.Department.DeptCode);
			Assert.Equal("E9401", loLoaded.COSupervisor.EmployeeID);
			loLoaded.Note = "night shift";
			loLoaded.Save(null);
			Assert.Equal("night shift", new CDeptCOSupv("D9401").Note);
			Assert.Contains(CDeptCOSupv.LoadAll().Cast<CDeptCOSupv>(), o => o.DeptID == "D9403");
			Assert.Contains(CDeptCOSupv.LoadPage(1, 1000).Cast<CDeptCOSupv>(), o => o.DeptID == "D9403");
			Assert.Single(CDeptCOSupv.LoadBySql("select * from BDeptCOSupv where DeptID = 'D9402'"));
			CDeptCOSupvs loList = new CDeptCOSupvs();
			loList.Add(loLoaded);
			loList.Add(new CDeptCOSupv("D9402"));
			// The copy constructor keeps the count, so the copy's next order is also 3.
			CDeptCOSupvs loCopy = new CDeptCOSupvs(loList);
			Assert.Same(loList[1], loList.FindByOrder(2));
			Assert.Equal(3, loCopy.NextAddedOrder);

			// The three records are removed three different ways: IsDeleted with Save, the
			// instance Delete, and the static Delete by DeptID.
			loLoaded.IsDeleted = true;
			loLoaded.Save(null);
			new CDeptCOSupv("D9402").Delete("tester", null);
			CDeptCOSupv.Delete("tester", "D9403");
			Assert.False(CDeptCOSupv.Exists("D9401"));
			Assert.False(CDeptCOSupv.Exists("D9402"));
			Assert.False(CDeptCOSupv.Exists("D9403"));
			// Loading a missing DeptID through the constructor throws rather than returning an
			// empty object.
			Exception loEx = Assert.Throws<Exception>(() => new CDeptCOSupv("NOPE"));
			Assert.Contains("CDeptCOSupv.Load:Not found:NOPE", loEx.Message);
		}
	}
}
