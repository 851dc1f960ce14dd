/*
 * Builds the player's saved state on launch, then either shows the intro or hands off to the next
 * scene. Start first calls TaskOnClick. On a first run or after a reset, TaskOnClick seeds
 * PlayerPrefs from Gamemanager.InitialData. On every run, it reads the saved values back into
 * Gamemanager, StaticDatagame and the Simple IAP System fund store. Only then does Start play the
 * intro on the first launch, or call DoToMenu on later ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SIS;

public class LoadingController : MonoBehaviour {

	public bl_SceneLoader loader;

	public GameObject Intro;

	public AudioClip clipIntro;

	void Start (){ 
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// This must run before the branch below, so that UserData, enemy levels and funds exist
		// before the intro or the next scene uses them.
		TaskOnClick (); 

		// The key is written the first time through, so the intro plays once. TaskOnClick's reset
		// path deletes all PlayerPrefs, including this key, so the intro also plays again after a
		// data reset.
		if (!PlayerPrefs.HasKey("introTutorialss")) {
			PlayerPrefs.SetInt ("introTutorialss", 1);
			Intro.SetActive (true);
			if (clipIntro != null) {
				Singleton<SoundManager>.Instance.AudioResources.clip = clipIntro ;
				Singleton<SoundManager>.Instance.PlayBackgroundMusic (Singleton<SoundManager>.Instance.AudioResources);
			}

		} 
		else {
			// Only 1 is ever written here. A stored 0 leaves the loading screen where it is, with
			// neither the intro nor the hand-off.
			if (PlayerPrefs.GetInt ("introTutorialss") != 0) {
				DoToMenu ();
			}
		}

		PlayerPrefs.SetInt (StaticDatagame.StateGameForSale, 0);
	}

	public void DoToMenu()
	{
		(GetComponent<Image> ()).color = Color.white;
		// Choosing between the two scenes is left to Gamemanager.CheckTutorial; this method only
		// supplies the loader and both scene names.
		Singleton<Gamemanager>.Instance.CheckTutorial (loader,NextSceneNameBattle, NextSceneName);
	}

	private string NextSceneName = "Menu";
	private string NextSceneNameBattle = "Gameplay";


	/// <summary>
	/// Start calls this on every launch. Any "m" value other than 1 marks the saved data as
	/// unseeded, and the seeding block ends by writing 1, so it runs once per install or reset.
	/// </summary>
	public void TaskOnClick ()
	{
		StaticDatagame.IsGuest =  true;

		 
		// A reset clears Gamemanager's data and all PlayerPrefs, then sets "m" to 2 so the seeding
		// block runs again.
		if (Singleton<Gamemanager>.Instance.InitialData.IsResetData ) {
			Singleton<Gamemanager>.Instance.ResetDB ();
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.SetInt ("m", 2);
		}
		if (PlayerPrefs.GetInt ("m") != 1) {
			for(int i = 0; i < StaticDatagame.MaxMapCountInGame; i++)
			{
				PlayerPrefs.SetInt (StaticDatagame.CurrentLevel + i, 0);
			}

			PlayerPrefs.SetInt(StaticDatagame.SlotBattleDeck, Singleton<Gamemanager>.Instance.InitialData.InitSlotBattle);
			PlayerPrefs.SetInt(StaticDatagame.CurrentRegion, Singleton<Gamemanager>.Instance.InitialData.CurrentRegion);
			PlayerPrefs.SetInt(StaticDatagame.LastMapIndex, 0);
			PlayerPrefs.SetInt(StaticDatagame.UserLevel, Singleton<Gamemanager>.Instance.InitialData.Level);
			PlayerPrefs.SetInt(StaticDatagame.UserCurrentExp, Singleton<Gamemanager>.Instance.InitialData.Exp);
			PlayerPrefs.SetInt(StaticDatagame.UserExpNeedUpgrade, 0);
			PlayerPrefs.SetInt(StaticDatagame.CurrentLevel,1);
			PlayerPrefs.SetInt(StaticDatagame.MaxLevelMap,1);
			PlayerPrefs.SetInt(StaticDatagame.Stamina, Singleton<Gamemanager>.Instance.InitialData.Stamina);
			PlayerPrefs.SetInt(StaticDatagame.Coin, Singleton<Gamemanager>.Instance.InitialData.Coin);
			PlayerPrefs.SetInt(StaticDatagame.Gem, Singleton<Gamemanager>.Instance.InitialData.Gem);

			PlayerPrefs.SetInt (StaticDatagame.EnemyMaxCount, StaticDatagame.MaxEnemyCount);

			// Ids run from 1 to MaxEnemyCount - 1, and the Gamemanager Level array is indexed by
			// id - 1. An id listed in InitialData.IdEnemy starts at level 1; any other id gets
			// level 0, which later places it in IdEnemyNeedUnlock.
			for (int i = 1; i < StaticDatagame.MaxEnemyCount; i++) {
				if (Singleton<Gamemanager>.Instance.InitialData.IdEnemy.Contains (i)) {

					PlayerPrefs.SetInt(StaticDatagame.EnemyLevel + i, 1);
					Singleton<Gamemanager>.Instance.Level[i -1] = 1;

					// Ids 17, 8 and 13 start at level 1 but with their Enemycard value at 0
					// instead of 1.
					if(i == 17 || i == 8 || i == 13)
					{
						PlayerPrefs.SetInt(StaticDatagame.Enemycard + i, 0);
					}
					else
					{
						PlayerPrefs.SetInt(StaticDatagame.Enemycard + i, 1);
					}

				} else {
					PlayerPrefs.SetInt(StaticDatagame.EnemyLevel + i, 0);
					Singleton<Gamemanager>.Instance.Level[i - 1] = 0;
					PlayerPrefs.SetInt(StaticDatagame.Enemycard + i, 0);
				}

				PlayerPrefs.SetInt (StaticDatagame.StateCardInChest + i, 0);
				PlayerPrefs.SetInt (StaticDatagame.StateCardInShop + i, 0);
				PlayerPrefs.SetInt (StaticDatagame.EnemyCardStatus + i, 0);
			}
			// Deck keys are BattleDeck followed by the deck number and then the slot number; for
			// example, deck 0, slot 3 is BattleDeck + "03". Deck 0 is filled from
			// InitialData.BattleDeckId, which needs at least SlotBattleDeck entries.
			for (int i = 1; i <= PlayerPrefs.GetInt (StaticDatagame.SlotBattleDeck); i++) {

				PlayerPrefs.SetInt (StaticDatagame.BattleDeck + "" + 0 + "" + i, Singleton<Gamemanager>.Instance.InitialData.BattleDeckId [i - 1]);
			}

			for (int i = StaticDatagame.MaxEnemyCount; i < PlayerPrefs.GetInt (StaticDatagame.EnemyMaxCount); i++) {
				PlayerPrefs.SetInt(StaticDatagame.EnemyLevel + i, 0);
				PlayerPrefs.SetInt(StaticDatagame.Enemycard + i, 0);
			}

			// Decks 1 and 2 start with 0 in every slot. The BattleDeck key with no suffix is
			// stored as 0 and is later passed to UserData.
			PlayerPrefs.SetInt (StaticDatagame.BattleDeck, 0);
			for (int i = 1; i <= PlayerPrefs.GetInt (StaticDatagame.SlotBattleDeck); i++) {
				PlayerPrefs.SetInt (StaticDatagame.BattleDeck + "" + 1 + "" + i, 0);
				PlayerPrefs.SetInt (StaticDatagame.BattleDeck + "" + 2 + "" + i, 0);
			}

			PlayerPrefs.SetInt ("m", 1);
			for(int i = PlayerPrefs.GetInt (StaticDatagame.EnemyMaxCount); i < StaticDatagame.MaxEnemyCount; i++){
				PlayerPrefs.SetInt(StaticDatagame.EnemyLevel + i, 1);
				PlayerPrefs.SetInt(StaticDatagame.Enemycard + i, 1);
			}

			// The check below picks this up: it raises MaxLevelMap to InitialData.RangeActive,
			// replacing the 1 set above, and moves the flag to 2 so this happens only once.
			PlayerPrefs.SetInt("CurrentLevelUnlockSpecal",1);
			Singleton<Gamemanager>.Instance.InitialData.IsTutorial=true;
			PlayerPrefs.SetString("Tutorials","INPROGRESS");
			PlayerPrefs.SetString("TutorialsStep","Battle");
			PlayerPrefs.SetInt(StaticDatagame.Tutorial,1);
			PlayerPrefs.SetInt (StaticDatagame.NotiInShop, 0);
			PlayerPrefs.SetInt (StaticDatagame.NotiInUpgarde, 0);
			PlayerPrefs.SetInt (StaticDatagame.NotiInArena, 0);
		}

		// From here on, everything runs on every launch, rebuilding in-memory state from
		// PlayerPrefs.
		Singleton<Gamemanager>.Instance.StateMaps = new List<int> ();
		for(int i = 0; i < StaticDatagame.MaxMapCountInGame; i++)
		{
			Singleton<Gamemanager>.Instance.StateMaps.Add(PlayerPrefs.GetInt (StaticDatagame.CurrentLevel + i));
		}

		if(PlayerPrefs.GetInt("CurrentLevelUnlockSpecal") == 1)
		{
			Singleton<Gamemanager>.Instance.RangeActiveRegion = Singleton<Gamemanager>.Instance.InitialData.RangeActive;
			PlayerPrefs.SetInt (StaticDatagame.MaxLevelMap, Singleton<Gamemanager>.Instance.RangeActiveRegion);   
			PlayerPrefs.SetInt ("CurrentLevelUnlockSpecal", 2);
		}
		StaticDatagame.CountNotiInShop =  PlayerPrefs.GetInt (StaticDatagame.NotiInShop);
		StaticDatagame.CountNotiInUpgrade =  PlayerPrefs.GetInt (StaticDatagame.NotiInUpgarde);
		StaticDatagame.CountNotiInArena =  PlayerPrefs.GetInt (StaticDatagame.NotiInArena);
		StaticDatagame.CurrentSlotBattleDeck = PlayerPrefs.GetInt (StaticDatagame.SlotBattleDeck);
		StaticDatagame.CurrentRegionIndex = PlayerPrefs.GetInt (StaticDatagame.CurrentRegion);


		// An enemy with a nonzero saved level goes into the dictionary with its level, its
		// Enemycard value and the Type from Gamemanager.Enemydata. An id with level 0 goes into
		// IdEnemyNeedUnlock instead.
		Dictionary<int,EnemyUserData> enemyData = new Dictionary<int, EnemyUserData> ();
		List<int>IdEnemyNeedUnlock = new List<int> ();
		for(int i =1;i < StaticDatagame.MaxEnemyCount;i++)
		{
			if(PlayerPrefs.GetInt(StaticDatagame.EnemyLevel + i) != 0)
			{
				EnemyUserData enemy = new EnemyUserData (i, PlayerPrefs.GetInt (StaticDatagame.EnemyLevel + i), PlayerPrefs.GetInt (StaticDatagame.Enemycard + i), Singleton<Gamemanager>.Instance.Enemydata [i].Type);
				enemyData.Add (i, enemy);
			}
			else
			{
				IdEnemyNeedUnlock.Add (i);
			}
		}

		// Three decks, numbered 0 to 2, are each read as CurrentSlotBattleDeck card ids, using the
		// same key scheme as the seeding step.
		Dictionary<int, List<int>> CurrentBattleDeck = new Dictionary<int, List<int>> ();
		for (int j = 0; j < 3; j++) {
			List<int> Item = new List<int> ();
			for (int i = 1; i <= StaticDatagame.CurrentSlotBattleDeck; i++) {
				Item.Add (PlayerPrefs.GetInt (StaticDatagame.BattleDeck + "" + j + i));
			}
			CurrentBattleDeck.Add (j, Item);
		}
 

		// The Simple IAP System fund store is set from the saved Gem and Coin amounts so that both
		// hold the same values.
		SIS.DBManager.SetFunds (StaticDatagame.Gem, PlayerPrefs.GetInt (StaticDatagame.Gem));
		SIS.DBManager.SetFunds (StaticDatagame.Coin, PlayerPrefs.GetInt (StaticDatagame.Coin));

		Singleton<Gamemanager>.Instance.UserData = new UserData (PlayerPrefs.GetInt(StaticDatagame.UserLevel),PlayerPrefs.GetInt(StaticDatagame.UserCurrentExp) , PlayerPrefs.GetInt(StaticDatagame.UserExpNeedUpgrade), PlayerPrefs.GetInt(StaticDatagame.CurrentLevel), PlayerPrefs.GetInt(StaticDatagame.MaxLevelMap),
			PlayerPrefs.GetInt(StaticDatagame.Stamina), PlayerPrefs.GetInt(StaticDatagame.Coin), PlayerPrefs.GetInt(StaticDatagame.Gem), enemyData, PlayerPrefs.GetInt (StaticDatagame.BattleDeck),
													
			PlayerPrefs.GetInt (StaticDatagame.CurrentLevel) / 10, CurrentBattleDeck, IdEnemyNeedUnlock);

		Singleton<Gamemanager>.Instance.UpdateInfomationUser();
		// Integer division groups levels in tens: CurrentLevel 23 gives map index 2, and
		// MaxLevelMap 40 gives 4.
		StaticDatagame.CurrentMapIndex = Singleton<Gamemanager>.Instance.UserData.CurrentLevel / 10;
		StaticDatagame.MaxMapIndex = Singleton<Gamemanager>.Instance.UserData.MaxLevelMap / 10;
		for(int i = 1;i < StaticDatagame.MaxEnemyCount; i ++)
		{
			Singleton<Gamemanager>.Instance.Level [i - 1] = PlayerPrefs.GetInt (StaticDatagame.EnemyLevel + i);

		}

		// This computes the level range of the highest unlocked level, in tens counted from 1:
		// MaxLevelMap 21 gives (20 / 10) + 1 = 3, and MaxLevelMap 20 gives 2. If the saved range
		// is lower, the shop card data is loaded again for the new range; otherwise, or when no
		// range is saved yet, the shop data is set up fresh.
		if (PlayerPrefs.HasKey (StaticDatagame.CurrentRangeLevel)) {
			if (PlayerPrefs.GetInt (StaticDatagame.CurrentRangeLevel) < ((PlayerPrefs.GetInt (StaticDatagame.MaxLevelMap) - 1) / 10) + 1) {

				Singleton<Gamemanager>.Instance.CheckInitAgain = true;
				Singleton<Gamemanager>.Instance.LoadDataCardInShop2 (((PlayerPrefs.GetInt (StaticDatagame.MaxLevelMap) - 1) / 10) + 1, true);

			} else {
				Singleton<Gamemanager>.Instance.InitDataCardInShop ();
			}
		} else {
			Singleton<Gamemanager>.Instance.InitDataCardInShop ();
		}
	}
}
