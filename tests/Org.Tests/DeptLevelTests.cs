/*
 * Saves levels 801 and 802, loads one back by its ID, edits it, pages through the list and deletes
 * both. A LevelID of zero is refused on save.
 */
using System;
using System.Linq;
using Xunit;

namespace Org.Tests
{
	// Department levels.
	public class DeptLevelTests
	{
		[Fact]
		public void DeptLevelIsSavedLoadedEditedListedAndDeleted()
		{
			CDeptLevel loLevel = new CDeptLevel();
			loLevel.LevelID = 801;
			loLevel.CName = "處級";
			loLevel.EName = "Division";
			loLevel.Save(null);
			CDeptLevel loOther = new CDeptLevel();
			loOther.LevelID = 802;
			loOther.EName = "Section";
			loOther.Save(null);

			Assert.True(CDeptLevel.Exists(801));
			CDeptLevel loLoaded = new CDeptLevel(801);
			Assert.Equal("處級", loLoaded.CName);
			// The apostrophe must survive the save and load unchanged.
			loLoaded.EName = "Division O'Brien";
			loLoaded.Save(null);
			Assert.Equal("Division O'Brien", new CDeptLevel(801).EName);

			CDeptLevels loAll = CDeptLevel.LoadAll();
			Assert.Contains(loAll.Cast<CDeptLevel>(), o => o.LevelID == 802);
			// Page 2 with a page size of 1 holds exactly the second item of LoadAll's order.
			CDeptLevels loPage = CDeptLevel.LoadPage(2, 1);
			Assert.Single(loPage);
			Assert.Equal(loAll[1].LevelID, loPage[0].LevelID);
			Assert.Equal("Section", CDeptLevel.LoadBySql("select * from BDeptLevel where LevelID = 802")[0].EName);

			loLoaded.Delete("tester");
			CDeptLevel.Delete("tester", 802);
			Assert.False(CDeptLevel.Exists(801));
			Assert.False(CDeptLevel.Exists(802));
			// Once a level is deleted, building it by ID throws.
			Exception loEx = Assert.Throws<Exception>(() => new CDeptLevel(801));
			Assert.Contains("Not found", loEx.Message);
		}

		[Fact]
		public void SaveWithLevelIdZeroThrowsTheClassMessage()
		{
			// A new level has LevelID 0, and Save refuses it with this exact message.
			Exception loEx = Assert.Throws<Exception>(() => new CDeptLevel().Save(null));
			Assert.Equal("CDeptLevel.Save:Level ID can not be zero.", loEx.Message);
		}
	}
}
