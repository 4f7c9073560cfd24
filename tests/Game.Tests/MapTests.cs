/*
 * Drives the strategy map scene through SceneTest's Map and Mouse helpers and checks
 * FractionSettings, LandPartSettings and the GUIControlPanel windows against each other. Each fact
 * loads a fresh map, then changes fields or sends messages by name. It reads back HUD text, land
 * ownership, diplomacy counters and PlayerPrefs. Several facts reload the map inside one test to
 * prove that state written to PlayerPrefs survives. Some facts seed UnityEngine.Random so that the
 * dice-driven outcomes are fixed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : SceneTest
{
	/// <summary>
	/// Scene objects are found by name, so fraction n must be called "Fraction_n" and land n
	/// "Landn".
	/// </summary>
	static FractionSettings Fraction(int id) { return Get<FractionSettings>("Fraction_" + id); }
	static LandPartSettings Land(int id) { return Get<LandPartSettings>("Land" + id); }
	static GUIControlPanel Panel { get { return Get<GUIControlPanel>("GUIControlPanel"); } }

	[Fact]
	public void FractionsCountTheirLandsAndThePlayerSeesTheHud()
	{
		Map();
		FractionSettings player = Fraction(1), ai = Fraction(2);
		Assert.Single(player._LandParts);
		Assert.Equal(150, player.mineral);
		// Only the player's HUD shows the income; the AI's mineral text stays empty, while its
		// share of the country is still shown.
		Assert.Equal("+150", player.TextMineral.shown);
		Assert.Equal("20%", player.TextPrecentCountry.shown);
		Assert.Equal(200, ai.mineral);
		Assert.Equal("40%", ai.TextPrecentCountry.shown);
		Assert.Equal("", ai.TextMineral.shown);
		Assert.Equal("ON", player.TSoundVolume.text);
		// From ON, SetSoundVolume mutes AudioListener and stores 0 under the player's ST_ID1Sound
		// key.
		player.SetSoundVolume();
		Assert.Equal("OFF", player.TSoundVolume.shown);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetFloat("ST_ID1Sound", 1));
	}

	[Fact]
	public void ClickingALandSelectsIt()
	{
		Map();
		// SceneTest maps world x = -20 to screen x 512 - 20 * 6.4 = 384, and releasing the mouse
		// there selects Land 2.
		Mouse(-20, 0);
		Assert.Same(Land(2), Get<SelectMapPart>("MainCamera").SelectedLandSettings);
		// A release at x = 200 (screen x 1792) does not replace the current selection.
		Mouse(200, 0);
		Assert.Same(Land(2), Get<SelectMapPart>("MainCamera").SelectedLandSettings);
	}

	[Fact]
	public void PlayersAttackTakesTheSelectedLandOrAsksForMoves()
	{
		Map();
		FractionSettings player = Fraction(1);
		Mouse(-20, 0);
		// With no remaining attacks, the order only opens the moves window and Land 2 keeps its
		// owner.
		player.capture_this_territory();
		Assert.True(Panel.WindowsMove.activeSelf);
		Assert.Same(Fraction(2), Land(2).Fract);
		player.remaining_attacks = 1;
		// Seed 14 fixes the dice so that this single attack wins. It uses up the one move and does
		// not open the capture info dialog.
		UnityEngine.Random.InitState(14);
		player.capture_this_territory();
		Assert.Same(player, Land(2).Fract);
		Assert.Equal(2, player._LandParts.Count);
		Assert.False(Panel.DialogCapture_Info.activeSelf);
		Assert.Equal(0, player.remaining_attacks);
		Mouse(0, 0);
		player.remaining_attacks = 20;
		// Land 3 is reset to Fraction 2 before each of twenty attacks. The 6 to 14 band around 10
		// of 20 only checks that the outcome varies, and each attempt costs one move.
		int wins = 0;
		for (int i = 0; i < 20; i++)
		{
			Land(3).Fract = Fraction(2);
			player.capture_this_territory();
			if (Land(3).Fract == player) wins++;
		}
		Assert.InRange(wins, 6, 14);
		Assert.Equal(0, player.remaining_attacks);
	}

	[Fact]
	public void AiTurnMarksAttacksOnForeignLandsThatAreNoCapitals()
	{
		Map();
		FractionSettings ai = Fraction(2);
		// The AI marks Land 4 as under its attack, leaves Land 1 (the player's capital) alone and
		// keeps one attack.
		ai.capture_territory();
		Assert.True(Land(4).AtackEnemy);
		Assert.Same(ai, Land(4).FractAtack);
		Assert.False(Land(1).AtackEnemy);
		Assert.Equal(1, ai.remaining_attacks);
		// A fraction with no lands ends with no attacks.
		Fraction(3)._LandParts.Clear();
		Fraction(3).capture_territory();
		Assert.Equal(0, Fraction(3).remaining_attacks);
	}

	[Fact]
	public void WinChanceFavoursTheHigherLevel()
	{
		Map();
		FractionSettings player = Fraction(1), ai = Fraction(2);
		player.LevelFraction = 2;
		ai.LevelFraction = 4;
		// With levels 2 against 4 the chances split 25/75, and the split mirrors exactly when the
		// sides swap.
		player.precent_atack(Land(2));
		Assert.True(player.precentWinMy == 25 && player.precentWinVrag == 75);
		ai.precent_atack(Land(1));
		Assert.True(ai.precentWinMy == 75 && ai.precentWinVrag == 25);
		// Calling precent_union with the ally leaves the player's own chance at 25.
		player.precent_union(ai);
		Assert.Equal(25, player.precentWinMy);
	}

	[Fact]
	public void TreasuryCountsIncomeOnlyFromLandsWithStock()
	{
		Map();
		FractionSettings ai = Fraction(2);
		// The AI's lands yield 100 mineral, 50 money and no technology. Emptying Land 2's mineral
		// stock drops the mineral income to 0.
		ai.treasury_account();
		Assert.True(ai.mineral_plus == 100 && ai.money_plus == 50 && ai.technology_plus == 0);
		Land(2).Now_mineral = 0;
		ai.treasury_account();
		Assert.Equal(0, ai.mineral_plus);
	}

	[Fact]
	public void PlayerOffersUnionsAndTradeAndRelationsCountDown()
	{
		Map();
		FractionSettings player = Fraction(1), ai = Fraction(2);
		// The test reads index 0 of each StatusFractions list as the two ends of the player–AI
		// relation.
		FractionSettings.StatusFraction withAi = player.StatusFractions[0], withPlayer = ai.StatusFractions[0];
		// Opening the dialog with the AI makes it the talk partner, and the offers stay hidden
		// until a pact exists.
		ai.SendMessage("SetFractDialog");
		Assert.Same(ai, Panel.DWTalkFractions.FractTalk);
		Assert.True(Panel.DWTalkFractions.Windows.activeSelf);
		Assert.False(Panel.DWTalkFractions.Offers.activeSelf);
		// The first union offer only opens the moves window. Once the player gets a move and Land
		// 2, the offer succeeds and both sides hold a five-move union.
		player.SendMessage("UnionsMove5");
		Assert.True(Panel.WindowsMove.activeSelf);
		player.remaining_attacks = 1;
		Land(2).Fract = player;
		player.SearchLandParts();
		player.SendMessage("UnionsMove5");
		Assert.Equal(5, withAi.number_moves_union);
		Assert.True(withPlayer.union && withPlayer.number_moves_union == 5);
		Assert.True(Panel.DWTalkFractions.Offers.activeSelf);
		// Trade needs the player's side of the union: TradeMove10 leaves the counter at 0 until
		// withAi.union is set.
		player.SendMessage("TradeMove10");
		Assert.Equal(0, withAi.number_moves_trade);
		withAi.union = true;
		player.SendMessage("TradeMove5");
		Assert.True(withPlayer.trade && withPlayer.number_moves_trade == 5);

		// UnionsTradeCalc counts each pact down by one, from 5 to 4.
		player.SendMessage("UnionsTradeCalc");
		Assert.True(withAi.number_moves_trade == 4 && withAi.number_moves_union == 4);
		// A pact at 1 or 0 ends on the next count, while the union whose counter is -1 is kept.
		withAi.number_moves_trade = 1;
		withAi.number_moves_union = 0;
		player.StatusFractions[1].number_moves_union = -1;
		player.StatusFractions[1].union = true;
		player.SendMessage("UnionsTradeCalc");
		Assert.False(withAi.trade || withAi.union);
		Assert.True(player.StatusFractions[1].union);
	}

	[Fact]
	public void BotsMakeUnionsAndTradeWhenTheDiceAllow()
	{
		Map();
		FractionSettings ai = Fraction(2);
		ai.remaining_attacks = 1;
		// Seed 0 makes the bot's union roll fail and seed 2 makes it pass. A passing union is
		// written on both sides and costs the bot's remaining attack.
		UnityEngine.Random.InitState(0);
		ai.SendMessage("UnionsBot");
		Assert.False(ai.StatusFractions[0].union);
		UnityEngine.Random.InitState(2);
		ai.SendMessage("UnionsBot");
		Assert.True(ai.StatusFractions[0].union && Fraction(1).StatusFractions[0].union);
		Assert.Equal(0, ai.remaining_attacks);
		ai.remaining_attacks = 1;
		UnityEngine.Random.InitState(2);
		// With the attack restored, the same seed lets the trade roll pass.
		ai.SendMessage("TradeBot");
		Assert.True(ai.StatusFractions[0].trade && Fraction(1).StatusFractions[0].trade);
	}

	[Fact]
	public void BuyingAnArmyUnitChecksEachCostAndLasts()
	{
		Map();
		FractionSettings player = Fraction(1);
		// With 100 money one unit is bought. At 50 money the purchase stops at the bank window,
		// and with Army at 0 the no-army window opens instead.
		player.money = 100;
		player.SendMessage("SetSolder1Info", 0);
		Assert.Equal(1, player.ArmyFraction_temp.Unit[0].CountUnits);
		player.money = 50;
		player.SendMessage("SetSolder1Info", 0);
		Assert.Equal(1, player.ArmyFraction_temp.Unit[0].CountUnits);
		Assert.True(Panel.WindowsBank.activeSelf && !Panel.WindowsArmy.activeSelf);
		player.Army = 0;
		player.SendMessage("SetSolder1Info", 0);
		Assert.True(Panel.WindowsNotArmy.activeSelf);
		// Reloading the map keeps the bought unit.
		Map();
		Assert.Equal(1, Fraction(1).ArmyFraction_temp.Unit[0].CountUnits);
	}

	[Fact]
	public void FreeResourcesAndTheVoteAwardGivenOnce()
	{
		Map();
		FractionSettings player = Fraction(1);
		// Starting from the map's initial values, the two free gifts lead to 500 money and 3150
		// mineral.
		player.SendMessage("FreeMoney");
		player.SendMessage("FreeMinerals");
		Assert.True(player.money == 500 && player.mineral == 3150);
		// The two award calls together add 1000 money and 5000 mineral, and the HUD shows the new
		// mineral total.
		player.SetAwardVoid();
		player.SetAwardVoid();
		Assert.True(player.money == 1500 && player.mineral == 8150);
		Assert.Equal("+8150", player.TextMineral.shown);
	}

	[Fact]
	public void ExitGameSavesResourcesAndRelationsForTheNextStart()
	{
		Map();
		Fraction(1).money = 77;
		Fraction(1).StatusFractions[0].number_moves_union = 3;
		// ExitGame destroys the player fraction and saves its state. After the reload, the money
		// and the union with three moves left come back.
		Fraction(1).ExitGame();
		Assert.Null(GameObject.Find("Fraction_1"));
		PlayerPrefs.Path = PlayerPrefs.Path;
		Map();
		Assert.Equal(77, Fraction(1).money);
		Assert.True(Fraction(1).StatusFractions[0].union);
	}

	[Fact]
	public void LandsStartFromBaseValuesAndShowResourceIconsWithRank()
	{
		// Scenes.Map and Host.Play are called directly so that Land 3's level is set before the
		// scene starts.
		Scenes.Map();
		Land(3).Level_Terrytory = 3;
		Host.Play();
		Host.Step();
		// At start each land's stock equals its base value, and its icon matches the land: capital
		// for Land 1, mineral for Land 2, technology for Land 4.
		Assert.Equal(Land(2).Base_mineral, Land(2).Now_mineral);
		Assert.Equal("capital_em(Clone)", Land(1).IconThisResource.name);
		Assert.Equal("mineral_em(Clone)", Land(2).IconThisResource.name);
		Assert.Equal("technology_em(Clone)", Land(4).IconThisResource.name);
		// Only the land raised to level 3 shows the rang_2 badge.
		Assert.True(Land(3).IconThisResource.transform.FindChild("rang_2").gameObject.activeSelf);
		Assert.False(Land(1).IconThisResource.transform.FindChild("rang_2").gameObject.activeSelf);
	}

	[Fact]
	public void AnAttackedLandSwingsItsTintAndGoesToTheAttackerWhenDelivered()
	{
		Map();
		LandPartSettings land = Land(4);
		land.AtackEnemy = true;
		land.FractAtack = Fraction(2);
		// SetArmyAttack shows a count of 3 on the land.
		land.SetArmyAttack();
		Assert.Equal("3", land.TAtackCount.shown);
		Assert.True(land.OAtackCount.activeSelf);
		Host.Run(0.5f);
		Color tint = land.GetComponent<tk2dSprite>().color;
		Assert.True(tint.r > 0.2f && tint.g < 0.8f);
		// After two delivery steps the land still belongs to Fraction 3. The third step hands it
		// to the attacker, ends the attack and sets the tint to red.
		land.NumberMovesDeliveryMinus();
		land.NumberMovesDeliveryMinus();
		Assert.Same(Fraction(3), land.Fract);
		land.NumberMovesDeliveryMinus();
		Assert.Same(Fraction(2), land.Fract);
		Assert.False(land.AtackEnemy);
		Assert.Equal(Color.red, land.GetComponent<tk2dSprite>().color);
	}

	[Theory]
	[InlineData("WinAtack", 1)]
	[InlineData("LostAtack", 3)]
	public void SavedLandsReloadAndTheBattleResultIsApplied(string status, int owner)
	{
		Map();
		// Land 5's new owner must survive the trip to the battle scene and back.
		Land(5).Fract = Fraction(2);
		Application.LoadLevel("Battle1");
		// The battle's outcome is written to PlayerPrefs: land 2, fraction 3 and the status
		// string.
		PlayerPrefs.SetInt("PlayerAtackLand", 2);
		PlayerPrefs.SetInt("PlayerAtackFaction", 3);
		PlayerPrefs.SetString("PlayerAtackStatus", status);
		Map();
		Assert.Same(Fraction(2), Land(5).Fract);
		Assert.Same(Fraction(owner), Land(2).Fract);
		// On reload, a win gives Land 2 to the player along with 100 money, and a loss leaves it
		// with Fraction 3. The land key is reset to -100.
		Assert.Equal(-100, PlayerPrefs.GetInt("PlayerAtackLand"));
		Assert.Equal(owner == 1 ? 100 : 0, Fraction(1).money);
	}

	[Fact]
	public void MapTutorialShowsItsStepsResumesAndStopsOnceFinished()
	{
		Map();
		var tutorial = Get<TutorialManager>("Tutorial");
		// The tutorial opens at step 1 and saves its progress, so a reload resumes at step 2.
		// After step 10 closes, the next map shows no tutorial.
		Assert.True(tutorial.T1_1.activeSelf);
		tutorial.SetTutorial();
		Assert.True(tutorial.T1_2.activeSelf && !tutorial.T1_1.activeSelf);
		Map();
		tutorial = Get<TutorialManager>("Tutorial");
		Assert.True(tutorial.T1_2.activeSelf && !tutorial.T1_1.activeSelf);
		// Four more steps reach T1_10, while the army window stays closed.
		for (int i = 0; i < 4; i++) tutorial.SetTutorial();
		Assert.True(tutorial.T1_10.activeSelf);
		Assert.False(Panel.WindowsArmy.activeSelf);
		tutorial.SetTutorial();
		Assert.False(tutorial.T1_10.activeSelf);
		Map();
		Assert.False(Get<TutorialManager>("Tutorial").T1_1.activeSelf);
	}

	[Fact]
	public void StructuresShowTheirSavedOpenStateAndTheInfoPanelsHide()
	{
		// A saved open flag shows Research1 as opened, while ArmyUnit1 has no flag and stays
		// closed. All four structure info panels start hidden.
		PlayerPrefs.SetInt("Scrutinizing_Research1", 1);
		Map();
		var research = Get<Scrutinizing>("Research1");
		var unit = Get<ArmyUnit>("ArmyUnit1");
		Assert.True(research.Opened.activeSelf && !research.Closed.activeSelf);
		Assert.True(!unit.Opened.activeSelf && unit.Closed.activeSelf);
		Assert.False(Panel.Info_Struct.activeSelf || Panel.Info_Struct_2.activeSelf || Panel.Info_Struct_3.activeSelf || Panel.Info_Struct_4.activeSelf);
	}

	[Fact]
	public void InfoPanelHidesItsCostBlocksAndAbilities()
	{
		Map();
		var info = Get<WindowsInfo>("InfoUnit");
		// Before any unit is shown the IUnit slot is empty. OffIcon removes the tech-block button
		// and hides both cost blocks.
		Assert.Null(info.Data["IUnit"]);
		info.OffIcon();
		Assert.Null(GameObject.Find("InfoUnit/Button_Buy_Update/Button_Struct_BlockTech"));
		Assert.False(info.Data["IMinerals"].activeSelf || info.Data["IMoney"].activeSelf);
		info.OffAbility();
		Assert.All(info.Ability, a => Assert.False(a.activeSelf));
	}
}
