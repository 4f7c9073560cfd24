/*
 * Holds one faction's map state: owned land parts, resources, level, action points and union and
 * trade status toward other factions, saved in PlayerPrefs under keys prefixed with "ST_ID" plus
 * ID. Awake loads saved values, then Start rebuilds the territory list, sets the move count and
 * computes income. Capture, union and trade routines check remaining_attacks and roll Random.Range
 * against percentages from precent_atack or precent_union. They finish with SaveGame, which also
 * refreshes the HUD text when PlayerControl is set.
 */
using UnityEngine;
using System.Collections.Generic;


public class FractionSettings : MonoBehaviour {

	public string Fraction_Name=string.Empty;
	public int ID=0;		
	public bool PlayerControl=false;
	/// <summary>
	/// Rebuilt by SearchLandParts from the GlobalMapParts entries whose Fract.ID equals ID;
	/// treasury_account and the capture routines iterate it.
	/// </summary>
	public List<LandPartSettings> _LandParts= new List<LandPartSettings>();
	public Color fraction_color;	

	public int LevelFraction=1;
	public int PointFraction=0;
	public int NextLevelPointFraction=0;

	public float count_attacks=0f;
	public float remaining_attacks=0f;
	public float MAX_count_attacks=1;

	public int Army=5;
	public int Strong=5;

    public SelectMapPart GlobalMapParts;

	public StatisticForEnemy StatEnemy;
	public StatisticForEnemy StatMy;
	
	/// <summary>
	/// The array index is part of the save keys, so reordering entries shifts which faction each
	/// saved union and trade counter is restored to.
	/// </summary>
	public StatusFraction[] StatusFractions;
	public float food=0;
	public float energy=0;
	public float mineral=0;
	public float technology=0;
	public float money=0;
	public float food_plus=0;
	public float energy_plus=0;
	public float mineral_plus=0;
	public float technology_plus=0;
	public float money_plus=0;
	public int army_plus=0;
	public bool attac_union=false;

	public GameObject FractPictures;

	private int counter=0;


	 
	public GameObject TerrytoriOfCapyralFraction;
	public GUIControlPanel GUIControlPanel;
	public GUIControl GUIControl;
	/// <summary>
	/// Set together by precent_atack or precent_union so the two always sum to 100, then compared
	/// with Random.Range(0,100).
	/// </summary>
	public float precentWinMy=0;
	public float precentWinVrag=0;



	public Armys ArmyFraction;
	public Armys ArmyFraction_2;
	public Armys ArmyFraction_3;
	public Armys ArmyFraction_4;
	public Armys ArmyFraction_temp;
	public TutorialManager TU;
	public tk2dTextMesh TextActionPoint;
	public tk2dTextMesh TextMoney;
	public tk2dTextMesh TextMineral;
	public tk2dTextMesh TextTechnology;
	public tk2dTextMesh TextAir;
	public tk2dTextMesh TextCar;
	public tk2dTextMesh TextPrecentCountry;
	public tk2dTextMesh TextLevel;
	public tk2dTextMesh TextName;
	public tk2dTextMesh TextPoint;
	public float SoundVolume;
	public tk2dTextMesh TSoundVolume;

	/// <summary>
	/// One entry per other faction; the union and trade routines also write the mirror entry inside
	/// fract.StatusFractions whose fract.ID equals this ID.
	/// </summary>
	[System.Serializable]
	public class StatusFraction {
		public FractionSettings fract;
		public bool union=false;
		public int number_moves_union=0;
		public bool trade=false;
		public int number_moves_trade=0;
	}

	[System.Serializable]
	public class StatisticForEnemy {
		public int Unit;
		public int Car;
		public int Tank;
		public int Robot;
		public int Tower;

		public int Money;
		public int Mineral;
		public int Tech;
	}

	[System.Serializable]
	public class StatisticForMy {
		public int Unit;
		public int Car;
		public int Tank;
		public int Robot;
		public int Tower;
		
		public int Money;
		public int Mineral;
		public int Tech;
	}

	#region START
	/// <summary>
	/// Loading runs in Awake, so saved values exist before any Start. Start's SearchLandParts then
	/// replaces food, energy, mineral and technology with territory sums, so of the loaded
	/// resources only money carries over.
	/// </summary>
	void Awake() {
		GUIControlPanel = GameObject.Find("GUIControlPanel").GetComponent<GUIControlPanel>();
		GUIControl = GameObject.Find("GUIControlPanel").GetComponent<GUIControl>();
		LoadGame();
	}

	/// <summary>
	/// Toggles between mute and 0.5: a positive volume becomes 0 with OFF, zero or below becomes
	/// 0.5 with ON. The result is applied to AudioListener and stored under the key LoadGame reads.
	/// </summary>
	public void SetSoundVolume() {
		if (SoundVolume>0) {
			SoundVolume=0;
			TSoundVolume.text="OFF";
		} else if (SoundVolume<=0) {
			SoundVolume=0.5f;
			TSoundVolume.text="ON";

		}
		AudioListener.volume=SoundVolume;
		TSoundVolume.Commit();
		PlayerPrefs.SetFloat("ST_ID"+ID.ToString()+"Sound",SoundVolume);
	}


	/// <summary>
	/// SearchLandParts must run first because treasury_account sums income over the _LandParts list
	/// it builds.
	/// </summary>
	void Start() {
		SearchLandParts();
		SetMoveCount();
		treasury_account();
		InfoView();
	}




	void FreeMoney() {
			AddPlayerGold(500);
	}

	void FreeMinerals() {
		AddPlayerMineral(3000);
	}

	/// <summary>
	/// The first call finds the default "nos", stores "YES" and grants 1000 money and 5000
	/// minerals; later calls find the stored value and do nothing.
	/// </summary>
	public void SetAwardVoid() {
		if (PlayerPrefs.GetString("Voited","nos")=="nos") {
			PlayerPrefs.SetString("Voited","YES");
			AddPlayerGold(1000);
			AddPlayerMineral(5000);
		}
	}

	public void AddPlayerGold(int m) {
		money+=m;
		SaveGame();
	}



	public void AddPlayerMineral(int m) {
		mineral+=m;
		SaveGame();
	}

	public void AddPlayerTechnology(int m) {
		technology+=m;
		SaveGame();
	}

	void OnDestroy() {
		SaveGame();
	}

	/// <summary>
	/// Keys combine ID and index, e.g. ID 2 and j 1 give "ST_ID2_F_ID1_NumberMoveUnion". Only the
	/// counters are stored, and LoadGame derives the union and trade flags from them.
	/// </summary>
	public void SaveGame() {
		for (int j=0;j<=StatusFractions.Length-1;j++) {
			PlayerPrefs.SetInt("ST_ID"+ID.ToString()+"_F_ID"+j.ToString()+"_NumberMoveUnion",StatusFractions[j].number_moves_union);
			PlayerPrefs.SetInt("ST_ID"+ID.ToString()+"_F_ID"+j.ToString()+"_NumberMoveTrade",StatusFractions[j].number_moves_trade);
		}

		PlayerPrefs.SetFloat("ST_ID"+ID.ToString()+"food",food);
		PlayerPrefs.SetFloat("ST_ID"+ID.ToString()+"energy",energy);
		PlayerPrefs.SetFloat("ST_ID"+ID.ToString()+"mineral",mineral);
		PlayerPrefs.SetFloat("ST_ID"+ID.ToString()+"technology",technology);
		PlayerPrefs.SetFloat("ST_ID"+ID.ToString()+"money",money);

		if (PlayerControl) {
			TextActionPoint.text=remaining_attacks.ToString();
			TextMoney.text=money.ToString();
			TextMineral.text="+"+mineral.ToString();
			TextTechnology.text="+"+technology.ToString();
			TextAir.text="+"+energy.ToString();
			TextCar.text="+"+food.ToString();
			TextLevel.text=LevelFraction.ToString();
			// Above level 15 the points text object is deactivated instead of showing progress.
			if (LevelFraction<=15) {
				TextPoint.text=PointFraction.ToString()+"/"+NextLevelPointFraction.ToString();
			} else {
				TextPoint.gameObject.SetActive(false);
			}

			TextActionPoint.Commit();
			TextMoney.Commit();
			TextMineral.Commit();
			TextTechnology.Commit();
			TextAir.Commit();
			TextCar.Commit();
			TextLevel.Commit();
			TextPoint.Commit();
			
		}
	}
	
	public void ExitGame() {
		SaveGame();
		Application.Quit();
	}
	
	/// <summary>
	/// Sound is restored only for the player faction. Missing resource keys fall back to the
	/// current field values, so inspector values apply on a first run.
	/// </summary>
	void LoadGame() {
		if (PlayerControl) {
			SoundVolume=PlayerPrefs.GetFloat("ST_ID"+ID.ToString()+"Sound",0.5f);
			if (SoundVolume>0) {
				TSoundVolume.text="ON";
			} else {
				TSoundVolume.text="OFF";
			}
			AudioListener.volume=SoundVolume;
		}
		Debug.Log("-----------LOADING");

		for (int j=0;j<=StatusFractions.Length-1;j++) {
			StatusFractions[j].number_moves_union=PlayerPrefs.GetInt("ST_ID"+ID.ToString()+"_F_ID"+j.ToString()+"_NumberMoveUnion");
			StatusFractions[j].number_moves_trade=PlayerPrefs.GetInt("ST_ID"+ID.ToString()+"_F_ID"+j.ToString()+"_NumberMoveTrade");
			// A counter above zero marks the relation active; zero or a missing key clears the
			// flag.
			if (StatusFractions[j].number_moves_union>0) {
				StatusFractions[j].union=true;
			} else {
				StatusFractions[j].union=false;
			}
			if (StatusFractions[j].number_moves_trade>0) {
				StatusFractions[j].trade=true;
			} else {
				StatusFractions[j].trade=false;
			}
		}

		food=PlayerPrefs.GetFloat("ST_ID"+ID.ToString()+"food",food);
		energy=PlayerPrefs.GetFloat("ST_ID"+ID.ToString()+"energy",energy);
		mineral=PlayerPrefs.GetFloat("ST_ID"+ID.ToString()+"mineral",mineral);
		technology=PlayerPrefs.GetFloat("ST_ID"+ID.ToString()+"technology",technology);	
		money=PlayerPrefs.GetFloat("ST_ID"+ID.ToString()+"money",money);

		// A negative stored balance is made positive and doubled, e.g. -150 becomes 300.
		if (money<0) {
			money=(money*-1)*2f;
		}



		if (PlayerControl) {
			TextActionPoint.text=remaining_attacks.ToString();
			TextMoney.text=money.ToString();
			TextMineral.text="+"+mineral.ToString();
			TextTechnology.text="+"+technology.ToString();
			TextAir.text="+"+energy.ToString();
			TextCar.text="+"+food.ToString();
			TextLevel.text=LevelFraction.ToString();
			TextPoint.text=PointFraction.ToString()+"/"+NextLevelPointFraction.ToString();
			
			TextActionPoint.Commit();
			TextMoney.Commit();
			TextMineral.Commit();
			TextTechnology.Commit();
			TextAir.Commit();
			TextCar.Commit();
			TextLevel.Commit();
			TextPoint.Commit();
		}
	}
		#endregion
	
	/// <summary>
	/// Rebuilds the owned-part list and recomputes army_plus and the four resource totals from
	/// zero, so their earlier values are discarded on each call. SetArmyAttack runs on each owned
	/// part during the scan.
	/// </summary>
	public void SearchLandParts() {
		int count=0;
		army_plus=0;
		mineral=0;
		technology=0;
		food=0;
		energy=0;

		_LandParts.Clear();
		
		foreach (var landPart in GlobalMapParts.LandParts) {
			if (landPart.Fract.ID==ID) {
				_LandParts.Add(landPart);
				mineral+=landPart.mineral;
				technology+=landPart.technology;
				food+=landPart.food;
				energy+=landPart.energy;
				landPart.SetArmyAttack();
				army_plus+=Mathf.RoundToInt(landPart.army);
				count++;
			}
		}
		// Owned share in percent: Count*0.01/Length*10000 equals Count/Length*100, e.g. 5 of 20
		// parts gives 25%.
		TextPrecentCountry.text=Mathf.Round((_LandParts.Count*0.01f)/GlobalMapParts.LandParts.Length*10000).ToString()+"%";
		TextPrecentCountry.Commit();

		// The player gains 50 minerals per owned part on each scan, and AddPlayerMineral saves.
		if (PlayerControl) {
			AddPlayerMineral(_LandParts.Count*50);
			Debug.Log("--------ADDDDDDDDD MONEY");
		}
		
	}

	/// <summary>
	/// Level 1 gives 4, level 5 gives 8.
	/// </summary>
	public void SetMoveCount() {
		count_attacks=0;
		count_attacks=LevelFraction+3;
	}

	/// <summary>
	/// Player-only attack on the part selected through the main camera's SelectMapPart. With no
	/// actions left it shows the move dialog and returns before saving.
	/// </summary>
	public void capture_this_territory() {
		if (PlayerControl) {
			if (remaining_attacks<=0) {
				GUIControlPanel.ShowMove();
				return;
			}
			remaining_attacks--;
			LandPartSettings landPartSettings=Camera.main.gameObject.GetComponent<SelectMapPart>().SelectedLandSettings;
			precent_atack(landPartSettings);
			// Rolls run from 0 to 99, so precentWinMy 25 wins on 0 through 25, a 26% chance. A win
			// hands the part's Fract to this component and recolors it before the rescan.
			if (Random.Range(0,100)<=precentWinMy) {
				landPartSettings.Fract=GetComponent<FractionSettings>();
				landPartSettings.SetColors();
				SetPoints(1);
			} else {
				SetPoints(2);
			}
			SearchLandParts();

			treasury_account();

			SetArmySum();
			InfoView();


			GUIControlPanel.Close_DialogCapture_Info();
		}

		SaveGame();
	}






	/// <summary>
	/// The player just receives LevelFraction*3 actions. An AI faction with land gets two actions
	/// to probe neighbors, then rescans and resets its move count.
	/// </summary>
	public void capture_territory() {
		if (_LandParts.Count<=0) return;
		SearchLandParts();
		remaining_attacks=LevelFraction*3;

			if (!PlayerControl) {
				remaining_attacks=2;
					foreach (var landPart in _LandParts) {
						if (remaining_attacks<=0) break; 

						// With Strong 4 or more, 30*Strong is at least 120, above the largest roll
						// of 99, so the check always passes; the default Strong 5 gives 150.
						if (Random.Range(0,100)<=30*Strong) {
							foreach (var landPart2 in landPart.border_area_LPS) {
								if (remaining_attacks<=0) break; 
								attac_union=false;
								// Only neighbors held by another faction that are not capitals are
								// attacked; the flag is reset per neighbor so one match does not
								// carry over.
								if (landPart2.Fract.ID!=ID && !landPart2.capital) {
									attac_union=true;
								}
								if (attac_union) {
									remaining_attacks--;
									// precent_atack fills the win fields, but the roll below uses
									// 30*Strong again. Success only marks the part with AtackEnemy
									// and FractAtack; ownership is not changed here.
									precent_atack(landPart2);
									if (Random.Range(0,100)<=30*Strong) {
										landPart2.AtackEnemy=true;
										landPart2.FractAtack=GetComponent<FractionSettings>();
										SetPoints(1);
									} else {
										SetPoints(2);
									}
								}
							}
						}
					}
					SearchLandParts();
					SetMoveCount();
				}

		treasury_account();

	 
		SetResourcesSum();
		InfoView();
		
		SaveGame();
	}


	/// <summary>
	/// Chances come from the level ratio, cast to float to avoid integer division. Levels 2 against
	/// 4 give the higher level 75% and the lower 25%; equal levels give 50 each.
	/// </summary>
	public void precent_atack(LandPartSettings go_LPS) {
		precentWinMy=0;
		precentWinVrag=0;

		if (go_LPS.Fract.LevelFraction>LevelFraction) {
			precentWinVrag=100-(((float)LevelFraction/go_LPS.Fract.LevelFraction)/2)*100;
			precentWinMy=100-precentWinVrag;
		} else {
			precentWinMy=100-(((float)go_LPS.Fract.LevelFraction/LevelFraction)/2)*100;
			precentWinVrag=100-precentWinMy;
		}
	}



	/// <summary>
	/// Same level-ratio formula as precent_atack, taking the faction directly instead of a land
	/// part's owner.
	/// </summary>
	public void precent_union(FractionSettings go_LPS) {
		precentWinMy=0;
		precentWinVrag=0;
		
		if (go_LPS.LevelFraction>LevelFraction) {
			precentWinVrag=100-(((float)LevelFraction/go_LPS.LevelFraction)/2)*100;
			precentWinMy=100-precentWinVrag;
		} else {
			precentWinMy=100-(((float)go_LPS.LevelFraction/LevelFraction)/2)*100;
			precentWinVrag=100-precentWinMy;
		}
	}
	
	
	



	public void update_terrytory() {
	}
	
	
	
	public void AtackLandMinusHod() {
		foreach (var landPart in _LandParts) {
			landPart.NumberMovesDeliveryMinus();
		}
	}

	/// <summary>
	/// Recomputes per-turn income from owned parts; Nalog_Change runs on each part before its
	/// values are read.
	/// </summary>
	public void treasury_account() {
		food_plus=0;
		energy_plus=0;
		mineral_plus=0;
		technology_plus=0;
		money_plus=0;

		
		foreach (var landPart in _LandParts) {
			landPart.Nalog_Change();
			// Parts whose owner changed since the last SearchLandParts fail this ID check and add
			// nothing.
			if (landPart.Fract.ID==ID) {
				if (landPart.Base_food_b && landPart.Now_food>0) {
					food_plus+=landPart.food;
				}
				if (landPart.Base_energy_b && landPart.Now_energy>0) {
					energy_plus+=landPart.energy;
				}
				if (landPart.Base_mineral_b && landPart.Now_mineral>0) {
					mineral_plus+=landPart.mineral;
				}
				if (landPart.Base_technology_b && landPart.Now_technology>0) {
					technology_plus+=landPart.technology;
				}
				// Money comes from the capital or from parts with none of the four base flags set.
				if (landPart.capital || (!landPart.capital && !landPart.Base_technology_b && !landPart.Base_mineral_b && !landPart.Base_energy_b && !landPart.Base_food_b)) {
					if (landPart.Now_Money>0) {
						money_plus+=landPart.MoneyNalog;
					}
				}
			}
		}
		
		SaveGame();
	} 
	
	
 
	
	void SetResourcesSum() {
	 
	}

	public void SetArmySum() {
		if (PlayerControl) {
		}

    }
	
	
	/// <summary>
	/// A counter of -1 is skipped and never counts down. Trade ends once its counter reaches 0, but
	/// a union only after dropping below 0, so with counter 1 a union lasts one tick longer. Ending
	/// a union also ends trade.
	/// </summary>
	void UnionsTradeCalc() {
		for (int j=0;j<=StatusFractions.Length-1;j++) {
			if (StatusFractions[j].number_moves_trade!=-1) {
				StatusFractions[j].number_moves_trade--;
				if (StatusFractions[j].number_moves_trade<=0) {
					StatusFractions[j].number_moves_trade=0;
					StatusFractions[j].trade=false;
				}
			}
			if (StatusFractions[j].number_moves_union!=-1) {
				StatusFractions[j].number_moves_union--;
				if (StatusFractions[j].number_moves_union<0) {
					StatusFractions[j].number_moves_union=0;
					StatusFractions[j].union=false;
					StatusFractions[j].number_moves_trade=0;
					StatusFractions[j].trade=false;
				}
			}
		}
	}


	void TradeBot() {
		// Random.Range(1,3) on ints returns 1 or 2, so the bot acts on about half its calls, and
		// only with an action left.
		if (Random.Range(1,3)==2 && remaining_attacks>=1) {

			for (int i=0;i<=StatusFractions.Length-1;i++) {
				if (remaining_attacks<=0) continue;
				if (StatusFractions[i].union==true && StatusFractions[i].fract._LandParts.Count>0) {
					precent_union(StatusFractions[i].fract);

					// Trade needs both the roll and at least as many land parts as the partner. It
					// lasts Random.Range(2,10), so 2 to 9 turns, on both sides.
					if (Random.Range(0,100)<=precentWinMy && _LandParts.Count>=StatusFractions[i].fract._LandParts.Count) {
						remaining_attacks--;
						int rand=Random.Range(2,10);
						StatusFractions[i].trade=true;
						StatusFractions[i].number_moves_trade=rand;
						for (int j=0;j<=StatusFractions[i].fract.StatusFractions.Length-1;j++) {
							if (StatusFractions[i].fract.StatusFractions[j].fract.ID==ID) {
								StatusFractions[i].fract.StatusFractions[j].trade=true;
								StatusFractions[i].fract.StatusFractions[j].number_moves_trade=rand;
							}
						}
					}
				}
			}
		}
		SaveGame();
	}

	/// <summary>
	/// Same gate and checks as TradeBot, but offers a union to factions not yet allied.
	/// </summary>
	void UnionsBot() {
		if (Random.Range(1,3)==2 && remaining_attacks>=1) {
			
			for (int i=0;i<=StatusFractions.Length-1;i++) {
				if (remaining_attacks<=0) continue;
				if (StatusFractions[i].union==false && StatusFractions[i].fract._LandParts.Count>0) {
					precent_union(StatusFractions[i].fract);
				
					if (Random.Range(0,100)<=precentWinMy && _LandParts.Count>=StatusFractions[i].fract._LandParts.Count) {
						remaining_attacks--;
						int rand=Random.Range(2,10);
						StatusFractions[i].union=true;
						StatusFractions[i].number_moves_union=rand;
						for (int j=0;j<=StatusFractions[i].fract.StatusFractions.Length-1;j++) {
							if (StatusFractions[i].fract.StatusFractions[j].fract.ID==ID) {
								StatusFractions[i].fract.StatusFractions[j].union=true;
								StatusFractions[i].fract.StatusFractions[j].number_moves_union=rand;
							}
						}
					}
				}
			}
		}
		SaveGame();
	}
	
	void UnionsMove5() {
		UnionsPlayer(5);
	}

	void UnionsMove10() {
		UnionsPlayer(10);
	}
	void TradeMove5() {
		TradePlayer(5);
	}

	void TradeMove10() {
		TradePlayer(10);
	}
	
	/// <summary>
	/// Player trade offer to the faction open in the talk dialog. Ten turns require at least 500
	/// money, while five turns double the chance, e.g. 25% becomes 50%.
	/// </summary>
	void TradePlayer(int UnionMove) {
		if (remaining_attacks>=1) {
			for (int i=0;i<=StatusFractions.Length-1;i++) {
				if (remaining_attacks<=0) continue;
				if (UnionMove==10 && money-500<0) continue;
				if (StatusFractions[i].union==true && StatusFractions[i].fract==GUIControlPanel.DWTalkFractions.FractTalk) {
					precent_union(StatusFractions[i].fract);
					if (UnionMove==5) precentWinMy=precentWinMy*2;
					if (Random.Range(0,100)<=precentWinMy && _LandParts.Count>=StatusFractions[i].fract._LandParts.Count) {
						// With 10 the trade flag on this side is set; with 5 only the counter
						// changes here, while the partner's entry gets both.
						if (UnionMove==10) StatusFractions[i].trade=true;
						StatusFractions[i].number_moves_trade=UnionMove;
						for (int j=0;j<=StatusFractions[i].fract.StatusFractions.Length-1;j++) {
							if (StatusFractions[i].fract.StatusFractions[j].fract.ID==ID) {
								StatusFractions[i].fract.StatusFractions[j].trade=true;
								StatusFractions[i].fract.StatusFractions[j].number_moves_trade=UnionMove;
								GUIControlPanel.Open_TalkFract(StatusFractions[i].fract,true,true);
							}
						}
					}
				} else if (StatusFractions[i].union==true && StatusFractions[i].fract==GUIControlPanel.DWTalkFractions.FractTalk){
					Debug.Log("Union will be Open");
				}
			}
		} else {
			GUIControlPanel.ShowMove();
		}
		SaveGame();
		InfoView();
	
	}
	
	
	/// <summary>
	/// Union counterpart of TradePlayer with the same 500-money and doubling rules, for factions
	/// not yet allied.
	/// </summary>
	void UnionsPlayer(int UnionMove) {
		if (remaining_attacks>=1) {
			for (int i=0;i<=StatusFractions.Length-1;i++) {
				if (remaining_attacks<=0) continue;
				if (UnionMove==10 && money-500<0) continue;
				if (StatusFractions[i].union==false && StatusFractions[i].fract==GUIControlPanel.DWTalkFractions.FractTalk) {
					precent_union(StatusFractions[i].fract);
					if (UnionMove==5) precentWinMy=precentWinMy*2;
					if (Random.Range(0,100)<=precentWinMy && _LandParts.Count>=StatusFractions[i].fract._LandParts.Count) {
						if (UnionMove==10) StatusFractions[i].union=true;
						StatusFractions[i].number_moves_union=UnionMove;
						for (int j=0;j<=StatusFractions[i].fract.StatusFractions.Length-1;j++) {
							if (StatusFractions[i].fract.StatusFractions[j].fract.ID==ID) {
								StatusFractions[i].fract.StatusFractions[j].union=true;
								StatusFractions[i].fract.StatusFractions[j].number_moves_union=UnionMove;
								GUIControlPanel.Open_TalkFract(StatusFractions[i].fract,true,true);
							}
						}
					}
				} else if (StatusFractions[i].union==true && StatusFractions[i].fract==GUIControlPanel.DWTalkFractions.FractTalk){
					Debug.Log("Union will be Open");
				}
			}
		} else {
			GUIControlPanel.ShowMove();
		}
		SaveGame();
		InfoView();
	}
	
	
	/// <summary>
	/// alliedWithPlayers stays true unless a player-controlled faction in StatusFractions lacks a
	/// union; with no such faction it stays true. Three dialogs close before the talk dialog opens
	/// for this faction.
	/// </summary>
	void SetFractDialog() {
		bool alliedWithPlayers=true;
		for (int i=0;i<=StatusFractions.Length-1;i++) {
			if (StatusFractions[i].fract.PlayerControl==true) {
				if (StatusFractions[i].union==false)  alliedWithPlayers=false;
			}
		}
		GUIControlPanel.Close_DialogCapture_Info();
		GUIControlPanel.Close_DialogUpdate_Info();
		GUIControlPanel.Close_Panel_Info();
		GUIControlPanel.Open_TalkFract(this,true,alliedWithPlayers);
	}
	



	
	public void SetPoints(int type) {
	}
	
	void LevelChecking() {
	}
	
	public void InfoView() {
		if (ID==0) return;
		if (PlayerControl) {
		}
	}
	
	
	// Если есть деньги на строительство
	void SetSolder1Info(int ID_Unit) {
		// Each nested check requires a resource to cover the unit's maintenance. The first
		// shortfall opens the bank dialog for the player, and Army 0 or below opens the no-army
		// dialog instead.
		if (Army>0) {
			
			if (food-ArmyFraction_temp.Unit[ID_Unit].maintenances.Food>=0) {
				if (energy-ArmyFraction_temp.Unit[ID_Unit].maintenances.Energy>=0) {
					if (mineral-ArmyFraction_temp.Unit[ID_Unit].maintenances.Minerals>=0) {
						if (technology-ArmyFraction_temp.Unit[ID_Unit].maintenances.Technology>=0) {
							if (money-ArmyFraction_temp.Unit[ID_Unit].maintenances.Money>=0) {
								if (Army-ArmyFraction_temp.Unit[ID_Unit].maintenances.Army>=0) {
									ArmyFraction_temp.Unit[ID_Unit].CountUnits++;
									InfoView();
								}
								else {
									if (PlayerControl)
										GUIControlPanel.CloseToBank();
								}
							} else {
							  if (PlayerControl)
							     GUIControlPanel.CloseToBank();
							}
						} else {
						  if (PlayerControl)
						     GUIControlPanel.CloseToBank();
						}
					} else {
					  if (PlayerControl)
					     GUIControlPanel.CloseToBank();
					}
				} else {
				  if (PlayerControl)
				     GUIControlPanel.CloseToBank();
				}
			} else {
			  if (PlayerControl)
			     GUIControlPanel.CloseToBank();
			}
			
		} else {
			  if (PlayerControl)
			     GUIControlPanel.NotArmyDialog();
		}
		
		// Both this faction and the temporary army are saved whether or not a unit was added.
		SaveGame();
		ArmyFraction_temp.SaveGame();
	}
	
	
	
}
