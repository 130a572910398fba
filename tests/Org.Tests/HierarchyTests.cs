/*
 * OrgTree saves one fixed organisation that each test in HierarchyTests shares through
 * IClassFixture. The tests query that tree for department look-ups, parent and child chains,
 * co-supervisor rules, employee details and the supervisor at a given level. Only
 * CoSupervisorRules adds rows, and it deletes them in a finally block so the shared tree is left
 * as it was.
 */
using System;
using Xunit;

namespace Org.Tests
{
	// A small organisation, saved once through the classes:
	// levels 1 Company, 2 Division, 3 Section;
	// H1 (level 1) > H2 (level 2) > H3 (level 3), and H4 (level 3) right under H1;
	// units MPB > MPB1, BF > BF1, MPEG > M1, MPEG > MPEG_OTHER > MO1;
	// supervisors EH1 and EH5 of H1, EH2 of H2 with EH9 its agent; H3 has none;
	// employees EH1 (H1), EH2 (H2), EH3 (H3, an engineer, assistant EH9), EH4 (H4), EH9 (H2).
	public class OrgTree
	{
		public OrgTree()
		{
			string[] lsLevels = { "Company", "Division", "Section" };
			// Level IDs are the array index plus one, so Company is 1, Division 2 and Section 3.
			for (int i = 0; i < lsLevels.Length; i++)
			{
				CDeptLevel loLevel = new CDeptLevel();
				loLevel.LevelID = i + 1;
				loLevel.EName = lsLevels[i];
				loLevel.Save(null);
			}
			OrgData.SaveDept("H1", "", 1);
			OrgData.SaveDept("H2", "guid-H1", 2);
			OrgData.SaveDept("H3", "guid-H2", 3);
			OrgData.SaveDept("H4", "guid-H1", 3);
			// These units serve only the co-supervisor rule tests. MO1 sits two levels under MPEG,
			// through MPEG_OTHER.
			foreach (string lsUnit in new[] { "MPB", "BF", "MPEG" })
				OrgData.SaveDept(lsUnit, "", 1);
			OrgData.SaveDept("MPB1", "guid-MPB", 2);
			OrgData.SaveDept("BF1", "guid-BF", 2);
			OrgData.SaveDept("M1", "guid-MPEG", 2);
			OrgData.SaveDept("MPEG_OTHER", "guid-MPEG", 2);
			OrgData.SaveDept("MO1", "guid-MPEG_OTHER", 3);

			CGrade loGrade = new CGrade();
			loGrade.GradeID = "GH-ENG";
			loGrade.EName = "Engineer";
			// The grades' levels are 101 and 100, one apart. IsEngineer is checked with EH3, who
			// holds GH-ENG, and EH4, who holds GH-OP.
			loGrade.LevelNo = 101;
			loGrade.Save(null);
			loGrade = new CGrade();
			loGrade.GradeID = "GH-OP";
			loGrade.LevelNo = 100;
			loGrade.Save(null);
			CPosition loPosition = new CPosition();
			loPosition.PositionID = "PH1";
			loPosition.CName = "工程師";
			loPosition.EName = "Engineer";
			loPosition.LevelNo = 7;
			loPosition.Save(null);

			OrgData.SaveEmployee("EH1", "H1", true, "", "", "EH9");
			OrgData.SaveEmployee("EH2", "H2", true);
			CEmployee loEmp = OrgData.SaveEmployee("EH3", "H3", true, "GH-ENG", "PH1", "EH9");
			// EH3 is saved a second time as an edit, to set IsExpatriate. GetIsExpatriate later
			// reads it back.
			loEmp.IsNewAdded = false;
			loEmp.IsExpatriate = true;
			loEmp.Save(null);
			OrgData.SaveEmployee("EH4", "H4", true, "GH-OP");
			OrgData.SaveEmployee("EH9", "H2", true);
			OrgData.SaveSupervisor(9501, "EH1", "guid-H1", 1);
			// EH5 is a supervisor with no employee row. EH9 is H2's post-type-2 supervisor.
			OrgData.SaveSupervisor(9502, "EH5", "guid-H1", 1);
			OrgData.SaveSupervisor(9503, "EH2", "guid-H2", 1);
			OrgData.SaveSupervisor(9504, "EH9", "guid-H2", 2);
		}
	}

	// Look-ups, hierarchy, co-supervisor rules and the supervisor chain.
	public class HierarchyTests : IClassFixture<OrgTree>
	{
		[Fact]
		public void DepartmentLookUps()
		{
			// GetDeptName returns the CnName, while GetDeptNameString returns the EnName.
			Assert.Equal("H3部", CDepartment.GetDeptName("H3"));
			//Each call gives its connection back: more calls than the server takes connections.
			for (int i = 0; i < 120; i++)
				Assert.Equal("H3 Dept", CDepartment.GetDeptNameString("H3"));
			Assert.Equal("Division", CDepartment.GetLevelCode(2));
			// H2 has a child department and employees, and gives DEPT. H3 has employees only and
			// gives EMP. BF1 has neither and gives an empty string.
			Assert.Equal("DEPT", CDepartment.HasDeptEmp("H2"));
			Assert.Equal("EMP", CDepartment.HasDeptEmp("H3"));
			Assert.Equal("", CDepartment.HasDeptEmp("BF1"));
			// Only EH2, the post-type-1 supervisor of H2, is returned, not EH9.
			Assert.Equal("EH2", CDepartment.getDeptSupervisor("H2"));
			Assert.Equal("H2", CDepartment.GetParentDept("H3"));
		}

		[Fact]
		public void DepartmentHierarchy()
		{
			Assert.True(CDepartment.IsChildDept("H3", "H1"));
			// A department counts as its own child.
			Assert.True(CDepartment.IsChildDept("H3", "H3"));
			Assert.False(CDepartment.IsChildDept("H1", "H3"));
			Assert.Equal("H2,H3", CDepartment.GetSelfAllChildDeptID("H2"));
			Assert.Equal("H1,H2,H3", CDepartment.GetAllParentDept("H3"));
			Assert.Equal("H1,H2,H3", CDepartment.GetAllParentDeptCode("H3"));
			// H1's direct children H2 and H4 are listed before the grandchild H3.
			Assert.Equal("H1,H2,H4,H3", CDepartment.GetselfAllChildDept("H1"));
		}

		[Fact]
		public void HasDeptLevelIsTrueAtALevelOfTheChainAndFalseAtANoDeptLevel()
		{
			Assert.True(CDepartment.HasDeptLevel("H3", 2));
			// H4's chain is H1 at level 1 and H4 at level 3, so it has no level 2.
			Assert.False(CDepartment.HasDeptLevel("H4", 2));
			Assert.True(CDepartment.HasDeptLevel("H4", 3));
			Exception loEx = Assert.Throws<Exception>(() => CDepartment.HasDeptLevel("NOPE", 1));
			Assert.Equal("HasDeptLevel: Not found the department:NOPE.", loEx.Message);
		}

		[Fact]
		public void UserAInUserBParentDeptIsTrueWithinBsParentAndFalseAbove()
		{
			// EH2's department H2 has the parent H1, and EH3's H3 lies under H1, so the first call
			// is true. EH1's H1 lies above H3's parent H2, so the second is false.
			Assert.True(CDepartment.UserAInUserBParentDept("EH3", "EH2"));
			Assert.True(CEmployee.UserAInUserBParentDept("EH3", "EH2"));
			Assert.False(CDepartment.UserAInUserBParentDept("EH1", "EH3"));
			Assert.False(CEmployee.UserAInUserBParentDept("EH1", "EH3"));
		}

		[Fact]
		public void CoSupervisorRules()
		{
			Assert.True(CDeptCOSupv.IsChildDeptOfMpb("MPB1"));
			Assert.False(CDeptCOSupv.IsChildDeptOfMpb("H3"));
			Assert.True(CDeptCOSupv.IsChildDeptOfBF("BF1"));
			Assert.True(CDeptCOSupv.IsChildDeptOfMpeg("MO1"));
			Assert.True(CDeptCOSupv.IsChildDeptOfMpegNotOther("M1"));
			// MO1 lies under MPEG, but through MPEG_OTHER, so the not-other rule rejects it.
			Assert.False(CDeptCOSupv.IsChildDeptOfMpegNotOther("MO1"));
			Assert.False(CDeptCOSupv.IsCOEarlier("EH3"));
			Assert.Equal("", CDeptCOSupv.GetCOSupvID("EH3"));

			// ZHOU_BIAN is not a saved department. Only the H2 record has COEarlier set.
			foreach (string[] lsRecord in new[] { new[] { "H2", "EH2" }, new[] { "ZHOU_BIAN", "EH1" } })
			{
				CDeptCOSupv loRecord = new CDeptCOSupv();
				loRecord.DeptID = lsRecord[0];
				loRecord.SupvID = lsRecord[1];
				loRecord.COEarlier = lsRecord[0] == "H2";
				loRecord.Save(null);
			}
			try
			{
				// EH3's chain reaches H2, so the H2 record gives EH2 and COEarlier is true.
				Assert.True(CDeptCOSupv.IsCOEarlier("EH3"));
				Assert.Equal("EH2", CDeptCOSupv.GetCOSupvID("EH3"));
				Assert.Equal("EH2", CDeptCOSupv.GetCOSupvID_Old("EH3"));
				// EH4's chain H1, H4 has no record, and EH1 comes only from the ZHOU_BIAN record.
				Assert.False(CDeptCOSupv.IsCOEarlier("EH4"));
				Assert.Equal("EH1", CDeptCOSupv.GetCOSupvID("EH4"));
				Assert.Equal("EH1", CDeptCOSupv.GetCOSupvID_Old("EH4"));
			}
			finally
			{
				CDeptCOSupv.Delete("tester", "H2");
				CDeptCOSupv.Delete("tester", "ZHOU_BIAN");
			}
		}

		[Fact]
		public void EmployeeLookUps()
		{
			// The English first and last names are joined by a space. An unknown ID gives an empty
			// string.
			Assert.Equal("Ming Wang", CEmployee.GetEmployeeName("EH3"));
			Assert.Equal("", CEmployee.GetEmployeeName("NOBODY", "en-us"));
			// The Chinese last and first names come first, then the English name.
			Assert.Equal("王EH3 Ming Wang", CEmployee.GetEmployeeNameCE("EH3"));
			Assert.Equal("EH3@example.com", CEmployee.GetEmployeeEmail("EH3"));
			Assert.Equal("EH3@example.com", CEmployee.GetEmail("EH3"));
			Assert.Equal("EH9@example.com", CEmployee.GetAssistantEmail("EH3"));
			Assert.Equal("王EH9", CEmployee.GetAssistantName("EH3", "zh-tw"));
			// GetPositionName gives the position's Chinese name, while GetEmpDuty with "en-us"
			// gives its English name.
			Assert.Equal("工程師", CEmployee.GetPositionName("EH3"));
			Assert.Equal("PH1", CEmployee.GetPositionID("EH3"));
			Assert.Equal("Engineer", CEmployee.GetEmpDuty("en-us", "EH3"));
			Assert.Equal("PH1", CEmployee.GetEmpDutyID("EH3"));
			Assert.Equal("H3部", CEmployee.GetDeptName("EH3"));
			Assert.Equal("H3", CEmployee.GetDeptID("EH3"));
			// This look-up takes an e-mail address and returns the position's LevelNo, 7.
			Assert.Equal(7, CEmployee.GetEmpLevelNO("EH3@example.com"));
			Assert.Equal(3, CEmployee.GetDeptLevel("EH3"));
			Assert.Equal(7, CEmployee.GetPositionLevelNo("EH3"));
			Assert.Equal("Engineer", CEmployee.GetGradeName("en-us", "EH3"));
			Assert.Equal(101, CEmployee.GetGradeLevelNo("EH3"));
			Assert.True(CEmployee.GetIsExpatriate("EH3"));
		}

		[Fact]
		public void IsEngineerOnEitherSideOfItsLevel()
		{
			Assert.True(CEmployee.IsEngineer("EH3"));
			Assert.False(CEmployee.IsEngineer("EH4"));
			Assert.False(CEmployee.IsEngineer("EH2"));
		}

		[Fact]
		public void SupervisorChain()
		{
			// Level 2 in EH3's chain H1, H2, H3 is H2.
			Assert.Equal("H2", CEmployee.GetDeptID("EH3", 2));
			Assert.Equal("EH2", CEmployee.GetSupvID("EH3", 2));
			Assert.Equal("EH1", CEmployee.GetSupvIDNoErr("EH3", 1));
			// Both post-type-1 supervisors of H1 are listed.
			Assert.Equal("EH1,EH5", CEmployee.GetSupvIDs("EH3", 1));
			Assert.True(CEmployee.IsDeptSupervisor("EH2", 2));
			Assert.False(CEmployee.IsDeptSupervisor("EH3", 2));
			// The e-mails include EH9, the post-type-2 supervisor, whereas GetSupvID at level 2
			// gives only EH2.
			Assert.Equal("EH2@example.com,EH9@example.com", CEmployee.GetSupvEmail("EH3", 2));
			// The names are the employees' Chinese names, not the saved SupvName values.
			Assert.Equal("王EH2,王EH9", CEmployee.GetSupvName("EH3", 2, "zh-tw"));
			// EH1, H1's supervisor, has EH9 as assistant.
			Assert.Equal("EH9@example.com", CEmployee.GetSupvAssistantEmail("EH3", 1));
		}

		[Fact]
		public void WithNoSupervisorAtTheLevelGetSupvIdThrowsWhileGetSupvIdNoErrGivesEmpty()
		{
			// H3 is at level 3 and has no supervisor. GetSupvID throws, while GetSupvIDNoErr gives
			// an empty string.
			Exception loEx = Assert.Throws<Exception>(() => CEmployee.GetSupvID("EH3", 3));
			Assert.Contains("Not found the supervisor of employee:EH3,Level:3", loEx.Message);
			Assert.Equal("", CEmployee.GetSupvIDNoErr("EH3", 3));
			// EH4's chain has no level-2 department.
			loEx = Assert.Throws<Exception>(() => CEmployee.GetDeptID("EH4", 2));
			Assert.Contains("Not found the deptment of employee:EH4,Level:2", loEx.Message);
		}
	}
}
