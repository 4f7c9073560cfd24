/*
 * Checks the battle scene's buildings: mine countdowns and payouts, hangar spawns, the PlantToUnit
 * production cycle, capture by units of the other side, and deploying units from the Clicker
 * panel. Tests either call Battle() or build the scene with Scenes.Battle, change fields and only
 * then call Host.Play, so the changes are in place before the scripts start. Time is advanced with
 * Host.Run, and results are read from labels, Manager's lists and FractionSettingsLite.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildingTests : SceneTest
{
	[Fact]
	public void GoldMineCountsDownAndPaysTheFraction()
	{
		Battle();
		var mine = Get<PlantWork>("GoldMine");
		Host.Run(2.5f);
		Assert.Equal("3", mine.Acq_Time_Text.shown);
		Assert.Equal(Color.green, mine.Acq_Time_Text.color);
		// By 5.5 seconds one cycle has paid 20 gold to Fraction_1 out of the mine's 1500, so the
		// label reads 1480/1500.
		Host.Run(3);
		Assert.Equal(20, Get<FractionSettingsLite>("Fraction_1").money);
		Assert.Equal("1480/1500", mine.ResourceText.shown);
	}

	[Fact]
	public void PlantWorkHangarSpawnsAUnitOfItsSideAtCreatePoint()
	{
		Scenes.Battle();
		var hangar = Get<PlantWork>("GoldMine");
		hangar.TypeBuild = PlantWork.TypeBuilds.HangarUnit;
		hangar.BuildFriend = false;
		hangar.CreatePoint = new GameObject("Point");
		hangar.CreatePoint.transform.position = new Vector3(100, 0, 100);
		Host.Play();
		Host.Run(5.5f);
		// The unit lands near CreatePoint at height -15 and joins the enemy soldiers; the hangar's
		// resource count stays at 1500.
		Assert.Contains(Manager.allUnitsListEnemySolder, u => Vector3.Distance(u.transform.position, new Vector3(100, -15, 100)) < 5);
		Assert.Equal(1500, hangar.ResourceCountNow);
	}

	[Fact]
	public void ProductionCyclePaysSpawnsAndRemovesEmptyBuildings()
	{
		Scenes.Battle();
		Get<PlantToUnit>("HangarEnemy2").TypeBuild = PlantToUnit.TypeBuilds.MineGold;
		PlantToUnit mine = Get<PlantToUnit>("MineMineral"), hangar = Get<PlantToUnit>("HangarEnemy");
		Get<PlantToUnit>("Base").ResourceCountNow = 1;
		hangar.ResourceCountNow = 4;
		Manager.AutoPlay = false;
		Host.Play();
		Host.Step();
		var fraction = Get<FractionSettingsLite>("Fraction_1");
		// After one step the friendly mine sits on layer 22 with PlaneMy shown, and the enemy
		// hangar on layer 0 with PlaneEnemy shown.
		Assert.True(mine.gameObject.layer == 22 && mine.PlaneMy.activeSelf && !mine.PlaneEnemy.activeSelf);
		Assert.True(hangar.gameObject.layer == 0 && hangar.PlaneEnemy.activeSelf && !hangar.PlaneMy.activeSelf);
		Host.Run(5.5f);
		// One cycle: the mine pays 20 minerals and falls to 1480, enemy money is 4, two enemy
		// soldiers exist and the hangar's count drops from 4 to 2.
		Assert.Equal(20, fraction.StatMy.Mineral);
		Assert.Equal(4, fraction.StatEnemy.Money);
		Assert.Equal(1480, mine.ResourceCountNow);
		Assert.Equal(2, Manager.allUnitsListEnemySolder.Count);
		Assert.Equal(2, hangar.ResourceCountNow);
		Host.Run(6);
		// Assert.False on the component holds once its object is destroyed: the hangar is gone
		// after its next cycle and is out of both lists, while Base, set to 1, remains.
		Assert.False(hangar);
		Assert.DoesNotContain(hangar.gameObject, Manager.BuildEnemy.Concat(Manager.BuildMy));
		Assert.True(Get<PlantToUnit>("Base"));

		// Gizmo colours differ by building: red is recorded for MineMineral, blue for
		// HangarEnemy2.
		mine.SendMessage("OnDrawGizmos");
		Assert.Equal(Color.red, Gizmos.spheres.Last().Key);
		Get<PlantToUnit>("HangarEnemy2").SendMessage("OnDrawGizmos");
		Assert.Equal(Color.blue, Gizmos.spheres.Last().Key);
	}

	[Fact]
	public void AUnitOfTheOtherSideCapturesTheBuildingWhenTheCountdownEnds()
	{
		Battle();
		var building = Get<PlantToUnit>("MineMineral");
		Spawn(-40, -30);
		Host.Run(2);
		// A unit of the building's own side leaves it working; a unit spawned with false stops it
		// and starts a countdown showing 4.
		Assert.True(building.enabled);
		Spawn(-40, -30, false);
		Host.Run(3);
		Assert.True(building.BuildFriend);
		Assert.False(building.enabled);
		Assert.Equal("4", Get<WorkBuildToNeutral>("MineMineral").Acq_Time_Text.shown);
		Host.Run(4);
		// When the countdown ends the building changes sides: in BuildEnemy, not BuildMy, on layer
		// 0 and working again.
		Assert.False(building.BuildFriend);
		Assert.True(building.enabled);
		Assert.Contains(building.gameObject, Manager.BuildEnemy);
		Assert.DoesNotContain(building.gameObject, Manager.BuildMy);
		Assert.Equal(0, building.gameObject.layer);
	}

	[Fact]
	public void ReleasingOverTheMapDeploysTheSelectedSlotAndPaysMinerals()
	{
		PlayerPrefs.SetFloat("ST_ID1food", 4);
		Battle();
		var clicker = Get<Clicker>("GUI");
		var fraction = Get<FractionSettingsLite>("Fraction_1");
		Assert.Equal("4", clicker.UnitSelectGamer[2].TCount.shown);
		clicker.SendMessage("SetUnit", 1);
		Assert.Equal(clicker.CLSelect, clicker.UnitSelectGamer[1].SPSelect.color);
		Assert.Equal(clicker.CLNoSelect, clicker.UnitSelectGamer[0].SPSelect.color);
		Mouse(10, 20);
		// One release over the map with slot 1 selected leaves 400 minerals, lowers its count
		// label to 2 and places UnitRed(Clone) at the point with height -15.
		Assert.Equal(400, fraction.mineral);
		Assert.Equal("2", clicker.UnitSelectGamer[1].TCount.shown);
		Vector3 at = GameObject.Find("UnitRed(Clone)").transform.position;
		Assert.True(Vector3.Distance(at, new Vector3(10, -15, 20)) < 0.01f);

		Mouse(64, 44);
		clicker.SendMessage("SetUnit", 3);
		Mouse(10, 20);
		// After the attempt with slot 3, the selection is back at index 0.
		Assert.Equal(0, clicker.SetIndexUnit);
		clicker.SendMessage("SetUnit", 0);
		Mouse(10, 20);
		Mouse(10, 20);
		// The two releases with slot 0 bring minerals to 200, and slot 0's Count reads 3.
		Assert.Equal(200, fraction.mineral);
		Assert.Equal(3, clicker.UnitSelectGamer[0].Count);
	}
}
