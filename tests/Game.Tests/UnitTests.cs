/*
 * Runs battle scenes with spawned copies of the unit prefab to check how UnitSettings and AIFollow
 * pick targets, take damage, use abilities and leave the UnitManager lists. Each test steps Host
 * after spawning before it reads targets or lists. Killed or removed units need one more step
 * before the object itself is gone.
 */
using System.Linq;
using Pathfinding;
using UnityEngine;
using Xunit;

public class UnitTests : SceneTest
{
	[Fact]
	public void EnemyUnitsHeadForNeutralThenOwnBuildingsThenTheBase()
	{
		Battle();
		GameObject neutral = GameObject.Find("HangarEnemy2");
		// A null neutral building is added first to show that two frames with it raise no script
		// error.
		Manager.BuildNeutral.Add(null);
		UnitSettings enemy = Spawn(0, 40, false);
		Host.Step();
		Host.Step();
		var follow = enemy.GetComponent<AIFollow>();
		Assert.Empty(Host.Errors);
		// Enemy soldiers head for a neutral building first. With none left and ZahvatBuild off,
		// they head for MineMineral.
		Manager.BuildNeutral[0] = neutral;
		Host.Step();
		Assert.Contains(enemy.gameObject, Manager.allUnitsListEnemySolder);
		Assert.Contains(enemy.gameObject, Manager.allUnitsListEnemy);
		Assert.Equal("enemy", enemy.tag);
		Assert.Equal(neutral.transform.position, follow.target);

		Manager.BuildNeutral.Clear();
		enemy.ZahvatBuild = false;
		Host.Step();
		Assert.Equal(GameObject.Find("MineMineral").transform.position, follow.target);

		var waves = Get<WaveEnemy>("Main");
		// On the last wave, enemies switch to capturing the base.
		waves.CountWave = waves.SumCountWave - 1;
		Host.Step();
		Assert.True(enemy.ZahvatBase);
		Assert.Equal(Manager.BaseMy.transform.position, follow.target);

		// In clear-battle mode, a new enemy spawned at z = 40 moves below z = 35 within one
		// second.
		waves.ClearBatlleGameType = true;
		UnitSettings hunter = Spawn(0, 40, false);
		Host.Run(1);
		Assert.True(hunter.transform.position.z < 35);
	}

	[Fact]
	public void AutoPlaySendsFriendlyUnitsToTheNearestEnemyBuilding()
	{
		Battle();
		UnitSettings unit = Spawn(20, 0), hero = Spawn(20, 0);
		hero.Hero = true;
		Host.Step();
		Host.Step();
		// Friendly units are sent to HangarEnemy, while a hero stays at its spawn point.
		Assert.Equal(GameObject.Find("HangarEnemy").transform.position, unit.GetComponent<AIFollow>().target);
		Assert.Equal(hero.transform.position, new Vector3(20, -15, 0));
	}

	[Fact]
	public void DamageAppliesRicochetAndArmourAndKillsOnce()
	{
		Battle();
		var fraction = Get<FractionSettingsLite>("Fraction_1");
		UnitSettings enemy = Spawn(0, 0, false);
		enemy.Armor = 20;
		Host.Step();
		// A second argument of 100 takes no HP. With -1, a hit of 50 against armour 20 costs 40
		// HP, and the bar scales to 0.06 at 60 HP with smoke shown.
		Assert.False(enemy.DamageUnit(50, 100, Vector3.zero));
		Assert.Equal(100, enemy.HP);
		Assert.False(enemy.DamageUnit(50, -1, Vector3.zero));
		Assert.Equal(60, enemy.HP);
		Assert.Equal(0.06f, enemy.HealthBarUnit.localScale.x, 4);
		Assert.True(enemy.SmokeEffect.activeSelf);
		// The hit that drops HP to 0 still returns false. Only the next hit returns true, and that
		// kill alone is counted: it adds 10 points, plays Unit_Die and removes the unit from the
		// list.
		Assert.False(enemy.DamageUnit(75, -1, Vector3.zero));
		Assert.Equal(0, enemy.HP);
		Assert.True(enemy.DamageUnit(10, -1, Vector3.zero));
		Assert.False(enemy.DamageUnit(10, -1, Vector3.zero));
		Assert.Equal(1, fraction.StatEnemy.Unit);
		Assert.Equal(10, fraction.PointFraction);
		Assert.Equal("Unit_Die", SoundManager.played.Last().Key);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Assert.DoesNotContain(enemy.gameObject, Manager.allUnitsListEnemySolder);
		Host.Step();
		Assert.False(enemy);

		UnitSettings hero = Spawn(5, 5);
		// A hero in clear-battle mode is not destroyed on death. Its death counts as a loss and
		// ends the battle in defeat with time stopped.
		hero.Hero = hero.ClearBattleGameType = true;
		Host.Step();
		Assert.True(hero.DamageUnit(1000, -1, Vector3.zero));
		Host.Step();
		Assert.True(hero);
		Assert.Equal(1, fraction.StatMy.Unit);
		Assert.Equal("Defeat", Get<WaveEnemy>("Main").TextResoult.shown);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void AbilityTradesTheUnitForASquadAndFriendsPay()
	{
		Battle();
		var fraction = Get<FractionSettingsLite>("Fraction_1");
		fraction.money = 200;
		UnitSettings unit = Spawn(0, 0), enemy = Spawn(10, 10, false), poor = Spawn(20, 0);
		// Each ability swaps its unit for the prefab. The friendly unit pays 130 of its 200 money,
		// while the enemy pays nothing.
		unit.abilitySet2 = enemy.abilitySet3 = poor.abilitySet = Get<UnitsUIBuild>("GUI").UnitRed;
		unit.abilityStudyC2 = 2;
		enemy.abilityStudyC3 = 0;
		Host.Step();
		unit.SetAbility(2);
		enemy.SetAbility(3);
		Assert.Equal(70, fraction.money);
		Host.Step();
		Host.Step();
		Assert.False(unit);
		Assert.False(enemy);
		Assert.Equal(4, Manager.allUnitsListMySolder.Count);
		Assert.Single(Manager.allUnitsListEnemySolder);
		// With 10 money the ability is refused and the unit stays.
		fraction.money = 10;
		poor.SetAbility(1);
		Host.Step();
		Assert.True(poor);
	}

	[Fact]
	public void DestroyRemoveTargetAndTheTutorialsUnitSelection()
	{
		var tutorial = Tutorial();
		tutorial.SetTutorial();
		UnitSettings unit = Spawn(0, 0);
		unit.TMB = tutorial;
		unit.TutorialSelect = true;
		Host.Step();
		// Two selections of the marked unit advance the battle tutorial to TB1_4.
		unit.SendMessage("SetSelectedUnit");
		unit.SendMessage("SetSelectedUnit");
		Assert.Equal("TB1_4", tutorial.ID_Tutorial);
		Assert.True(tutorial.T1_3.activeSelf);

		unit.SIT.Target = unit;
		unit.RemoveTarget(unit);
		Assert.Null(unit.SIT.Target);
		// DestroyUnit removes the unit from both lists at once, and the object is gone after the
		// next frame.
		unit.DestroyUnit();
		Assert.DoesNotContain(unit.gameObject, Manager.allUnitsListMySolder);
		Assert.DoesNotContain(unit.gameObject, Manager.allUnitsListMy);
		Host.Step();
		Assert.False(unit);
	}
}
