/*
 * Drives four record classes through the same lifecycle against their backing tables: save two new
 * records, confirm one with Exists, reload it by key through the constructor, change a field and
 * save again, read the change back, find the records through LoadAll, LoadPage and LoadBySql, then
 * remove one with the instance Delete and the other with the static Delete. Each lifecycle test
 * ends by checking Exists is false for both keys. Cleanup runs last, so a failed assertion before
 * it skips the deletes and leaves those rows in place. A last test checks how CallLanguage
 * normalises and rejects language codes.
 */
using System;
using System.Linq;
using Xunit;

namespace Org.Tests
{
	// Expense codes, factory areas, grades, positions.
	public class RecordTests
	{
		[Fact]
		public void ExpenseCodeIsSavedFoundEditedListedAndDeletedByBothDeletes()
		{
			// The parent is saved with HasSubItem true and the child links to it through
			// ParentCode at LevelID 2. Later the test expects HasDept to return "DEPT" for the
			// parent and an empty string for the child.
			CExpenseCode loParent = new CExpenseCode();
			loParent.ExpenseCode = "X900";
			loParent.CName = "管理費用";
			loParent.EName = "Overhead";
			loParent.HasSubItem = true;
			// Save is called with null here and in every test below.
			loParent.Save(null);
			CExpenseCode loChild = new CExpenseCode();
			loChild.ExpenseCode = "X901";
			loChild.ParentCode = "X900";
			loChild.LevelID = 2;
			loChild.Save(null);

			Assert.True(CExpenseCode.Exists("X901"));
			Assert.Equal("DEPT", CExpenseCode.HasDept("X900"));
			Assert.Equal("", CExpenseCode.HasDept("X901"));
			// The key constructor reloads the stored row, so HasSubItem reading true shows the
			// flag was saved.
			CExpenseCode loLoaded = new CExpenseCode("X900");
			Assert.True(loLoaded.HasSubItem);
			loLoaded.EName = "Overheads";
			loLoaded.Save(null);
			// GetExpenseName returns EName for "en-us" and CName for "zh-tw". Only the English
			// lookup shows the edited value, and the Chinese name stays as first saved.
			Assert.Equal("Overheads", CExpenseCode.GetExpenseName("X900", "en-us"));
			Assert.Equal("管理費用", CExpenseCode.GetExpenseName("X900", "zh-tw"));
			// LoadAll and LoadPage return collections that need Cast before the typed predicate
			// can be used.
			Assert.Contains(CExpenseCode.LoadAll().Cast<CExpenseCode>(), o => o.ExpenseCode == "X901");
			Assert.Contains(CExpenseCode.LoadPage(1, 1000).Cast<CExpenseCode>(), o => o.ExpenseCode == "X901");
			// LoadBySql takes raw SQL over BExpenseCode, and [0] reads the single child row's
			// ParentCode.
			Assert.Equal("X900", CExpenseCode.LoadBySql("select * from BExpenseCode where ExpenseCode = 'X901'")[0].ParentCode);

			// Both delete forms take "tester" as their first argument.
			loLoaded.Delete("tester");
			CExpenseCode.Delete("tester", "X901");
			Assert.False(CExpenseCode.Exists("X900"));
			Assert.False(CExpenseCode.Exists("X901"));
		}

		[Fact]
		public void FactoryAreaIsSavedFoundEditedListedAndDeletedByBothDeletes()
		{
			CFactoryArea loArea = new CFactoryArea();
			loArea.AreaID = "A901";
			loArea.CName = "龍華廠區";
			loArea.Address = "1 Road";
			loArea.Save(null);
			// The second area sets only its key, so a save with every other field unset is
			// expected to succeed.
			CFactoryArea loOther = new CFactoryArea();
			loOther.AreaID = "A902";
			loOther.Save(null);

			Assert.True(CFactoryArea.Exists("A901"));
			CFactoryArea loLoaded = new CFactoryArea("A901");
			Assert.Equal("龍華廠區", loLoaded.CName);
			loLoaded.Address = "2 Road";
			loLoaded.Save(null);
			// A fresh instance is loaded to read Address, so the check sees the stored value and
			// not the edited object in memory.
			Assert.Equal("2 Road", new CFactoryArea("A901").Address);
			Assert.Contains(CFactoryArea.LoadAll().Cast<CFactoryArea>(), o => o.AreaID == "A902");
			Assert.Contains(CFactoryArea.LoadPage(1, 1000).Cast<CFactoryArea>(), o => o.AreaID == "A902");
			// Assert.Single also expects the key to match exactly one row.
			Assert.Single(CFactoryArea.LoadBySql("select * from BFactoryArea where AreaID = 'A901'"));

			loLoaded.Delete("tester");
			CFactoryArea.Delete("tester", "A902");
			Assert.False(CFactoryArea.Exists("A901"));
			Assert.False(CFactoryArea.Exists("A902"));
		}

		[Fact]
		public void GradeIsSavedFoundEditedListedAndDeletedByBothDeletes()
		{
			CGrade loGrade = new CGrade();
			loGrade.GradeID = "G901";
			loGrade.CName = "工程師";
			loGrade.EName = "Engineer";
			// LevelNo is set so the reload at the next step can be checked against 120.
			loGrade.LevelNo = 120;
			loGrade.Save(null);
			CGrade loOther = new CGrade();
			loOther.GradeID = "G902";
			loOther.Save(null);

			Assert.True(CGrade.Exists("G901"));
			CGrade loLoaded = new CGrade("G901");
			Assert.Equal(120, loLoaded.LevelNo);
			loLoaded.EName = "Senior Engineer";
			loLoaded.Save(null);
			Assert.Equal("Senior Engineer", CGrade.GetGradeName("G901", "en-us"));
			Assert.Equal("工程師", CGrade.GetGradeName("G901", "zh-tw"));
			Assert.Contains(CGrade.LoadAll().Cast<CGrade>(), o => o.GradeID == "G902");
			Assert.Contains(CGrade.LoadPage(1, 1000).Cast<CGrade>(), o => o.GradeID == "G902");
			Assert.Single(CGrade.LoadBySql("select * from BGrade where GradeID = 'G901'"));

			loLoaded.Delete("tester");
			CGrade.Delete("tester", "G902");
			Assert.False(CGrade.Exists("G901"));
			Assert.False(CGrade.Exists("G902"));
		}

		[Fact]
		public void PositionIsSavedFoundEditedListedAndDeletedByBothDeletes()
		{
			// Positions follow the grade test step for step, with LevelNo 30.
			CPosition loPosition = new CPosition();
			loPosition.PositionID = "P901";
			loPosition.CName = "經理";
			loPosition.EName = "Manager";
			loPosition.LevelNo = 30;
			loPosition.Save(null);
			CPosition loOther = new CPosition();
			loOther.PositionID = "P902";
			loOther.Save(null);

			Assert.True(CPosition.Exists("P901"));
			CPosition loLoaded = new CPosition("P901");
			Assert.Equal(30, loLoaded.LevelNo);
			loLoaded.EName = "Senior Manager";
			loLoaded.Save(null);
			Assert.Equal("Senior Manager", CPosition.GetPositionName("P901", "en-us"));
			Assert.Equal("經理", CPosition.GetPositionName("P901", "zh-tw"));
			Assert.Contains(CPosition.LoadAll().Cast<CPosition>(), o => o.PositionID == "P902");
			Assert.Contains(CPosition.LoadPage(1, 1000).Cast<CPosition>(), o => o.PositionID == "P902");
			Assert.Single(CPosition.LoadBySql("select * from BPosition where PositionID = 'P901'"));

			loLoaded.Delete("tester");
			CPosition.Delete("tester", "P902");
			Assert.False(CPosition.Exists("P901"));
			Assert.False(CPosition.Exists("P902"));
		}

		[Fact]
		public void CallLanguageRejectsAnUnsupportedLanguage()
		{
			CGrade loGrade = new CGrade();
			// The setter lowercases a supported code, so "ZH-TW" reads back as "zh-tw".
			loGrade.CallLanguage = "ZH-TW";
			Assert.Equal("zh-tw", loGrade.CallLanguage);
			// An unsupported code throws a plain Exception. Its message gives the class name, the
			// rejected value and fixed text, as the CPosition case shows.
			Exception loEx = Assert.Throws<Exception>(() => loGrade.CallLanguage = "fr-fr");
			Assert.Equal("CGrade.CallLanguage:fr-fr,Language value is error or not supported.", loEx.Message);
			loEx = Assert.Throws<Exception>(() => new CPosition().CallLanguage = "fr-fr");
			Assert.Equal("CPosition.CallLanguage:fr-fr,Language value is error or not supported.", loEx.Message);
		}
	}
}
