/*
 * Runs the scripted battle tutorials for the Battle1, Battle2 and Battle3 steps. Start hides card
 * slots and shortens reload times per step; Battle1 first opens a story dialog, a small state
 * machine in NextIntroduce, which hands off to InitBattle1. A forced pick begins in
 * ChangeStateCardBattleToObligatory, which starts a per-frame poller. Once energy and cooldown
 * allow the pick, the poller stops time through ActiveGuide, highlights the slot, locks the others
 * and freezes every unit. Card intro popups pause the MEC coroutine tags "GP" and "BT1" and resume
 * them on close; enemy id 18 instead leads into a second dialog round, with paths that resume play
 * or end in the boss move and win panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using MEC;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Lives on the battle scene. The tutorial step read from TutorialController.Instance decides which
/// branch each public entry point takes.
/// </summary>
public class BattleTutorialController : MonoBehaviour
{
	/// <summary>
	/// Pair of enemy ids that CheckStepChange writes into EnemyIds slots 0 and 1 of a chest reward
	/// entry. ListIdCardFixRecive entry 0, 1 or 2 serves Battle1, Battle2 or Battle3.
	/// </summary>
	[Serializable]
	public class FixIdCardReward
	{
		public int IdFirst;
		public int IdSecond;
	}

	/// <summary>
	/// Per-slot setup state read after the start delays, by InitBattle1 for Battle1 and by Start
	/// for Battle2. In each, Lock and Avaiable are handled the same way, except that Battle2's
	/// Avaiable also sets slot 3's default reload.
	/// </summary>
	public enum StateSlotCard
	{
		Lock, // 0
		ObligatorySelect, // 1
		Avaiable, // 2
		Normal // 3
	}

	/// <summary>
	/// Only the member names are used, through ToString, as localization terms given to
	/// introduceCardController.SetUp. The numeric values are not read here.
	/// </summary>
	public enum DataIntroduce
	{
		IntroCard1 = 1,
		IntroCard2 = 2,
		IntroCard3 = 3
	}

	/// <summary>
	/// Current state of NextIntroduce. The member names double as localization terms for the dialog
	/// text, so renaming one changes the term that is looked up.
	/// </summary>
	public enum DataDilogIndex
	{
		IntroPlayer1,
		IntroEnemy1,
		IntroPlayer2,
		IntroEnemy2,
		Hide
	}

	public enum DataIntroduce2
	{
		IntroNameCard1 = 1,
		IntroNameCard2 = 2,
		IntroNameCard3 = 3
	}

	/// <summary>
	/// A class rather than a bool, so the poller lambda in handleBattle1 and the
	/// CheckStatusIntroduce coroutine share one flag by reference.
	/// </summary>
	public class StatusComplete
	{
		public bool isComplete;
	}

	[Header("Story")]
	public ProfileController ProfilePlayer;

	public ProfileController ProfileEnemy;
	public Image             BackgroundStory;
	public Sprite            bgSpriteStory;
	public GameObject        StoryCanvas;
	public DataDilogIndex    dialogIntroduce;
	public DataIntroduce     dataIntroduce   = DataIntroduce.IntroCard1;
	public DataIntroduce2    dataIntroduce2  = DataIntroduce2.IntroNameCard1;
	public Image             HightLightIntro;
	public float             TimeDelayIntroCard = 0.6f;

	public List<Sprite>    IntroduceBgCards;
	public GameObject      CanvasIntroCard;
	public List<Sprite>    listIntroduceCards;
	/// <summary>
	/// Assigned only in Start's Battle1 branch, from the player's tower. The IntroEnemy2 dialog
	/// buttons call GetComponent on it, so that branch relies on the Battle1 start.
	/// </summary>
	private Transform      BosssTranformBattle;
	public IntroduceCardController introduceCardController;

	[Header("Setting object")]
	public List<EnemySixModeButtonClickController> ListCardBattle;

	public EnemySixModeButtonController SixModeController;
	public Image                        Pausebutton;

	/// <summary>
	/// Duration passed to every unit's FrozenControllerCharacter.Active, and the value
	/// ResetFrozenAllMap writes back into T.
	/// </summary>
	public float       TimeFrozenForSelectCard;
	/// <summary>
	/// Percent per slot, read at the slot index: 0 keeps the full reload and 100 makes it zero.
	/// </summary>
	public List<float> PercentReductionTimeReloads;
	public List<float> PercentIncreaseTimeHaveEnergy;

	[Header("Objects")]
	public  GameObject          BackScene;
	/// <summary>
	/// Filled to MaxSlotBattleDeck entries in Start. It holds each slot's reload time captured
	/// before the reduction, so ReductionCooldownCard always scales from the original value.
	/// </summary>
	private List<float>         DefaultReloadTimes = new List<float>();
	private List<Transform>     CardPlayers;
	private List<Transform>     CardEnemys;
	/// <summary>
	/// One flag per slot, so each slot's forced pick is set up at most once.
	/// </summary>
	private List<bool>          IsObligatory       = new List<bool>();
	/// <summary>
	/// Set true when a forced pick freezes the map. ResetFrozenAllMap does nothing unless it is
	/// true, and clears it.
	/// </summary>
	private bool   IsFrozen;
	private bool   IsSelectd;
	private bool   IsCallActiveGuide;
	private float  PreviousScaleTime;
	private static Action skipDialogAction;
	private static Action closeDialogAction;
	/// <summary>
	/// Both pollers call Abort through this field, not a local. Starting a second poller before the
	/// first fires overwrites the handle, so only one should be live at a time.
	/// </summary>
	private Run    runable;
	private Run    runable2;

	#region Battle1

	[Header("Battle1")][Header("")]
	public float TimeDelayObligatorySelect1;

	public float                       TimeDelayObligatorySelect2;
	public List<StateSlotCard>         StateListCardBattle;
	public CameraIntroCotroller        CameraIntro;
	#endregion

	#region Battle2

	[Header("")][Header("battle2")]
	public float                       TimeDelayObligatorySelect4;

	public List<StateSlotCard> StateListCardBattle2;
	public float               TimeReloadForSpell;
	public GameObject          ArrowGuideThunder;
	public BoxTutorialController BoxTutorial;
	#endregion
	[Header("")]
	public List<GameObject> ListEffectObligatory;
	public List<GameObject> ListArrowGuide;
	[Header("Fix Id Card Reward")]
	public List<FixIdCardReward> ListIdCardFixRecive;

	private void Start()
	{
		// Pre-sizes both lists, so the later writes by slot index need no Add and stay in range up
		// to MaxSlotBattleDeck.
		for(int i = 0; i < StaticDatagame.MaxSlotBattleDeck; i++)
		{
			DefaultReloadTimes.Add(0f);
			IsObligatory.Add(false);
		}
		if(TutorialController.Instance.Step == TutorialController.StepProgress.Battle1)
		{
			GuiLevelController.Instance.Top.transform.GetChild(1).gameObject.SetActive(false);
			InitIntroduce();
			// Cached for the final boss dialog, which plays "Move" on this transform's
			// AnimationController.
			BosssTranformBattle = Gamemanager.Instance.GetTowerTranform(CharacterData.KindOfEnemy.Player);
		}
		else if(TutorialController.Instance.Step == TutorialController.StepProgress.Battle2)
		{
			// Spawning stays off for every card until ChangeStateCardBattleToObligatory turns the
			// controllers back on.
			foreach (EnemySixModeButtonClickController item in ListCardBattle)
			{
				item.GetComponent<SpawnEnemyController>().enabled = false;
			}
			for(int j      = 4; j < ListCardBattle.Count; j++)
				ListCardBattle[j].gameObject.SetActive(false);
			// After the delay, reload times for slots 0–3 are captured, but only slots 0–2 are
			// shortened. The setup states are then applied.
			Timing.CallDelayed(TimeDelayObligatorySelect4,  () => {
				for(int i = 0; i < 4; i++)
				{
					DefaultReloadTimes[i] = ListCardBattle[i].ReloadTime;
				}
				for(int i = 0; i < 3; i++)
				{
					ReductionCooldownCard(i);
				}
				
				for(int i = 0; i < StateListCardBattle2.Count; i++)
				{
					switch(StateListCardBattle2[i])
					{
						case StateSlotCard.Lock:
							ListCardBattle[i].Lock();
							break;
						case StateSlotCard.ObligatorySelect:
							break;
						// An Avaiable slot is locked, and slot 3's stored default becomes
						// TimeReloadForSpell, whatever index the Avaiable slot is.
						case StateSlotCard.Avaiable:
							ListCardBattle[i].Lock();
							DefaultReloadTimes[3] = TimeReloadForSpell;
							break;
						case StateSlotCard.Normal:
							break;
						default:
							break;
					}
				}
			});
			
		}
		else if (TutorialController.Instance.Step == TutorialController.StepProgress.Battle3)
		{
			for(int j = 5; j < ListCardBattle.Count; j++)
				ListCardBattle[j].gameObject.SetActive(false);
		}
	}
		
	/// <summary>
	/// The index argument is not used. The game plan starts only in Battle1, and only while
	/// Gamemanager has not flagged it as started.
	/// </summary>
	public void StartTutorial2(int index)
	{
		if(TutorialController.Instance.Step == TutorialController.StepProgress.Battle1 && !Gamemanager.Instance.IsStartGPforTutorial)
		{
			Gamemanager.Instance.StartGamePlan();
		}
	}

	/// <summary>
	/// true saves StaticDatagame.ScaleTime and sets it to 0; false restores the saved value. Two
	/// true calls in a row save the 0 from the first call, so a later false restores 0.
	/// </summary>
	public void ActiveGuide(bool IsCheck = true)
	{

		if(IsCheck)
		{
			PreviousScaleTime = StaticDatagame.ScaleTime;
			StaticDatagame.ScaleTime = 0;
		}
		else
		{
			StaticDatagame.ScaleTime = PreviousScaleTime;
		}
	}

	
	[ContextMenu("Pause")]
	public void PauseCoroutineGp()
	{
		// Sets the flag before pausing, so code reading IsPauseGamePlan sees the pause even while
		// "GP" coroutines are suspended.
		Gamemanager.Instance.IsPauseGamePlan = true;
		Timing.PauseCoroutines("GP");
	}
	
	[ContextMenu("Continute")]
	public void ContinuteCoroutineGp()
	{
		if(Gamemanager.Instance.IsPauseGamePlan)
		{
			Gamemanager.Instance.IsPauseGamePlan = false;
		}
		Timing.ResumeCoroutines("GP");
	}
	
	public void FrozenAllMap()
	{
		// Rebuilds CardPlayers and CardEnemys first, so units spawned since the last call are
		// included. Every listed unit must carry a FrozenControllerCharacter.
		GetInstanceCardInBattle();
		
		foreach (Transform enemy in CardEnemys)
		{
			enemy.GetComponent<FrozenControllerCharacter>().Active(TimeFrozenForSelectCard);
		}
		foreach (Transform player in CardPlayers)
		{
			player.GetComponent<FrozenControllerCharacter>().Active(TimeFrozenForSelectCard);
		}
	}

	public void ResetFrozenAllMap()
	{
		// Only units whose freeze is still running get T reassigned. Units that are not frozen are
		// left alone.
		if(IsFrozen)
		{
			IsFrozen = false;
			GetInstanceCardInBattle();
			foreach (Transform enemy in CardEnemys)
			{
				if(enemy.GetComponent<FrozenControllerCharacter>().IsRunning)
				{
					enemy.GetComponent<FrozenControllerCharacter>().T = TimeFrozenForSelectCard;
				}
			}
			foreach (Transform player in CardPlayers)
			{
				if(player.GetComponent<FrozenControllerCharacter>().IsRunning)
				{
					player.GetComponent<FrozenControllerCharacter>().T = TimeFrozenForSelectCard;
				}
			}
		}
	}
	

	#region BattleTest
	
	/// <summary>
	/// Writes _id into slot indexCardReward of chest entry _dataIndex. It skips entries with an
	/// empty EnemyIds list, but the index must still be below that list's count.
	/// </summary>
	public void FixChestReward(int _dataIndex,int _id,int indexCardReward)
	{
		if(Gamemanager.Instance.InitialData.ListDataChestReward[_dataIndex].EnemyIds.Count != 0)
		{
			Gamemanager.Instance.InitialData.ListDataChestReward[_dataIndex].EnemyIds[indexCardReward] = _id;
		}
	}

	public void CheckStepChange()
	{
		if(TutorialController.Instance.Step == TutorialController.StepProgress.Battle1)
		{
			// Battle1 and Battle2 both rewrite chest entry 0; Battle3 rewrites entry 1.
			// ListIdCardFixRecive needs three entries for the Battle3 case.
			FixChestReward(0,ListIdCardFixRecive[0].IdFirst,0);
			FixChestReward(0, ListIdCardFixRecive[0].IdSecond, 1);
		}
		else if (TutorialController.Instance.Step == TutorialController.StepProgress.Battle2)
		{
			FixChestReward(0, ListIdCardFixRecive[1].IdFirst, 0);
			FixChestReward(0, ListIdCardFixRecive[1].IdSecond, 1);
		}
		else if (TutorialController.Instance.Step == TutorialController.StepProgress.Battle3)
		{
			FixChestReward(1, ListIdCardFixRecive[2].IdFirst, 0);
			FixChestReward(1, ListIdCardFixRecive[2].IdSecond, 1);
		}
	}
	
	public void GetInstanceCardInBattle()
	{
		CardPlayers = new List<Transform>();
		CardEnemys = new List<Transform>();
		
		// Each Target string keys both PlayerDataPosition and EnemyDataPosition. Null slots and
		// objects tagged TowerTag are skipped, so towers are never frozen.
		foreach (string target in StaticDatagame.Target)
		{
			foreach (Transform card in Gamemanager.Instance.PlayerDataPosition[target])
			{
				if(card != null && card.gameObject.tag != StaticDatagame.TowerTag)
				{
					CardPlayers.Add(card);
				}
			}
			foreach (Transform card in Gamemanager.Instance.EnemyDataPosition[target])
			{
				if(card!= null && card.gameObject.tag != StaticDatagame.TowerTag)
				{
					CardEnemys.Add(card);
				}
			}
		}
	}
	
	
	
	void InitBattle1()
	{
		
		// Runs from the IntroEnemy1 dialog buttons once the story is closed.
		TutorialController.Instance.StateTutorial = EStateTutorials.PLAYING;
		// Only slots 0–2 stay visible. Arrow guides 1 and 2 are hidden, and guide 0 keeps whatever
		// state it had.
		for (int i = 3; i < ListCardBattle.Count; i++)
			ListCardBattle[i].gameObject.SetActive(false);
		for (int i = 1; i < 3; i++)
			ListArrowGuide[i].gameObject.SetActive(false);
		Timing.CallDelayed(TimeDelayObligatorySelect1,
			() => {
				for(int i = 0; i < 3; i++)
				{
					DefaultReloadTimes[i] = ListCardBattle[i].ReloadTime;
				}
				for(int i = 0; i < 3; i++)
				{
					// ReductionCooldownCard needs DefaultReloadTimes filled first, hence the
					// capture loop just above. For example, 10 s with 30 percent becomes 7 s.
					ReductionCooldownCard(i);
				}
				if (BackScene != null && !BackScene.activeSelf)
					BackScene.SetActive(true);
				for(int i = 0; i < StateListCardBattle.Count; i++)
				{
					switch(StateListCardBattle[i])
					{
						case StateSlotCard.Lock:
							ListCardBattle[i].GetComponent<EnemySixModeButtonClickController>()._ReSetButtonRunning();
							break;
						case StateSlotCard.ObligatorySelect:
							// The animation id is built from the slot, so slot 2 plays "punch2".
							SixModeController.GetComponent<DotweenController>().RestartAnimation("punch" + i);
							EnableEffect(i);
							break;
						case StateSlotCard.Avaiable:
							ListCardBattle[i].GetComponent<EnemySixModeButtonClickController>()._ReSetButtonRunning();
							break;
						case StateSlotCard.Normal:
							break;
						default:
							break;
					}
				}

				// Called after the states are applied, so the highlighted slots are already set up
				// when time stops.
				ActiveGuide(true);
			});
			
	}
	
	public void InitIntroduce()
	{
		// The gameplay HUD is hidden before NextIntroduce shows the first profile, and the
		// IntroEnemy1 and IntroPlayer2 buttons show it again.
		GuiLevelController.Instance.MainGamePlay.RestartAnimation("HideGameplay");
		GuiLevelController.Instance.Top.RestartAnimation("HideTop");
		StoryCanvas.gameObject.SetActive(true);
		
		NextIntroduce();
    }

	public void NextIntroduce()
	{
		// These three buttons advance or close the dialog. Each case below rewires their listeners
		// for the next state.
		Button buttonHightLightIntro = HightLightIntro.GetComponent<Button>();
        Button buttonProfilePlayer = ProfilePlayer.backgroundDialog.GetComponent<Button>();
        Button buttonProfileEnemy = ProfileEnemy.backgroundDialog.GetComponent<Button>();
        switch (dialogIntroduce)
        {
			#region Intro Player1
			// First step: the player speaks with profile setup 1. Listeners are added without
			// clearing, so clicking the highlight or player dialog moves to IntroEnemy1.
			case DataDilogIndex.IntroPlayer1:
                ProfilePlayer.textDialog.GetComponent<Localize>().SetTerm(dialogIntroduce.ToString());

                ProfilePlayer.gameObject.SetActive(true);
                ProfilePlayer.SetUp(1);
                ProfileEnemy.gameObject.SetActive(false);

                dialogIntroduce = DataDilogIndex.IntroEnemy1;

                buttonHightLightIntro.onClick.AddListener(delegate {
	                NextIntroduce();
                });
                buttonProfilePlayer.onClick.AddListener(delegate {
	                NextIntroduce();
                });

				break;
			#endregion
			#region Intro Enemy1
			// The state moves to Hide. The highlight and enemy buttons are cleared, then rewired
			// to close the story, show the HUD and start InitBattle1.
			case DataDilogIndex.IntroEnemy1:
				ProfileEnemy.textDialog.GetComponent<Localize>().SetTerm(dialogIntroduce.ToString());

				ProfilePlayer.gameObject.SetActive(false);
                ProfileEnemy.gameObject.SetActive(true);
                ProfileEnemy.SetUp(1);

                dialogIntroduce = DataDilogIndex.Hide;

                buttonHightLightIntro.onClick.RemoveAllListeners();
                buttonHightLightIntro.onClick.AddListener(delegate { 
                    StoryCanvas.SetActive(false);
                    GuiLevelController.Instance.MainGamePlay.RestartAnimation("ShowGameplay");
                    GuiLevelController.Instance.Top.RestartAnimation("ShowTop");
                    
                    InitBattle1();
                });

				
				buttonProfileEnemy.onClick.RemoveAllListeners();
				buttonProfileEnemy.onClick.AddListener(delegate { 
                    StoryCanvas.SetActive(false);
                    GuiLevelController.Instance.MainGamePlay.RestartAnimation("ShowGameplay");
                    GuiLevelController.Instance.Top.RestartAnimation("ShowTop");
                    
                    InitBattle1();
                });

                break;
				#endregion
			#region Intro Player With Boss
			// Reached from ActiveCanvasBattle1 when card 18 is dismissed. Text is cleared before
			// the new term is set, and both close paths undo the pause that popup applied.
			case DataDilogIndex.IntroPlayer2:
                ProfilePlayer.textDialog.text = string.Empty;
                ProfilePlayer.textDialog.GetComponent<Localize>().SetTerm(dialogIntroduce.ToString());

                ProfilePlayer.gameObject.SetActive(true);
                ProfilePlayer.SetUp(2);
                ProfileEnemy.gameObject.SetActive(false);

                // TW_Regular._SetUp is called only in the second-round cases, after the term is
                // set.
                ProfilePlayer.textDialog.GetComponent<TW_Regular>()._SetUp();
                dialogIntroduce = DataDilogIndex.Hide;
                buttonHightLightIntro.onClick.RemoveAllListeners();
                buttonProfilePlayer.onClick.RemoveAllListeners();
                buttonHightLightIntro.onClick.AddListener(delegate {
	                StoryCanvas.SetActive(false);
	                GuiLevelController.Instance.MainGamePlay.RestartAnimation("ShowGameplay");
	                GuiLevelController.Instance.Top.RestartAnimation("ShowTop");
	                Gamemanager.Instance.IsPauseGamePlan = false;
	                Gamemanager.Instance.ReleaseAllMap();
	                Timing.ResumeCoroutines("GP");
	                Timing.ResumeCoroutines("BT1");
	                StaticDatagame.IsPause = false;
                });
                buttonProfilePlayer.onClick.AddListener(delegate {
	                StoryCanvas.SetActive(false);
	                GuiLevelController.Instance.MainGamePlay.RestartAnimation("ShowGameplay");
	                GuiLevelController.Instance.Top.RestartAnimation("ShowTop");
	                Gamemanager.Instance.IsPauseGamePlan = false;
	                Gamemanager.Instance.ReleaseAllMap();
	                Timing.ResumeCoroutines("GP");
	                Timing.ResumeCoroutines("BT1");
	                StaticDatagame.IsPause = false;
                });
               
                break;
			#endregion
			#region Intro Boss1 With Boss
			// Boss reply. Closing plays the non-looping "Move" animation on BosssTranformBattle,
			// then shows CanvasBG and the win panel 1.5 s later.
			case DataDilogIndex.IntroEnemy2:
                ProfileEnemy.textDialog.text = string.Empty;
                ProfileEnemy.textDialog.GetComponent<Localize>().SetTerm(dialogIntroduce.ToString());

                ProfilePlayer.gameObject.SetActive(false);
                ProfileEnemy.gameObject.SetActive(true);
                ProfileEnemy.SetUp(2);

                ProfileEnemy.textDialog.GetComponent<TW_Regular>()._SetUp();
                dialogIntroduce = DataDilogIndex.Hide;
                buttonHightLightIntro.onClick.RemoveAllListeners();
                buttonProfileEnemy.onClick.RemoveAllListeners();
                
                buttonHightLightIntro.onClick.AddListener(delegate
                {
	                StoryCanvas.SetActive(false);
	                var anim     = BosssTranformBattle.GetComponent<AnimationController>();
	                anim.PlayAnimationWithName("Move");
                    anim.IsLoop(false);
                    Timing.CallDelayed(1.5f, delegate {
                        GuiLevelController.Instance.CanvasBG.SetActive(true);
                        GuiLevelController.Instance.WinPanel.gameObject.SetActive(true);
                    });
                });
                buttonProfileEnemy.onClick.AddListener(delegate {
                    StoryCanvas.SetActive(false);
                    var anim = BosssTranformBattle.GetComponent<AnimationController>();
                    anim.PlayAnimationWithName("Move");
                    anim.IsLoop(false);
                    Timing.CallDelayed(1.5f, delegate {
                        GuiLevelController.Instance.CanvasBG.SetActive(true);
                        GuiLevelController.Instance.WinPanel.gameObject.SetActive(true);
                    });
                });

                break;
			#endregion
			#region Hide
			// The state is reset to IntroEnemy1 before its term is applied, so the enemy text
			// holds that term while both profiles are hidden. Each button then only closes the
			// story canvas.
			case DataDilogIndex.Hide:
				dialogIntroduce = DataDilogIndex.IntroEnemy1;

				ProfileEnemy.textDialog.GetComponent<Localize>().SetTerm(dialogIntroduce.ToString());

				ProfilePlayer.gameObject.SetActive(false);
                ProfileEnemy.gameObject.SetActive(false);
                
                
                buttonHightLightIntro.onClick.RemoveAllListeners();
              
                buttonHightLightIntro.onClick.AddListener(delegate {
					StoryCanvas.SetActive(false);      
                });
				
				buttonProfileEnemy.onClick.RemoveAllListeners();
				buttonProfileEnemy.onClick.AddListener(delegate {
					StoryCanvas.SetActive(false);      
				});
				
				buttonProfilePlayer.onClick.RemoveAllListeners();
				buttonProfilePlayer.onClick.AddListener(delegate {
					StoryCanvas.SetActive(false);      
				});
				
				break;
			#endregion
			default:
                break;
        }
    }
	/// <summary>
	/// These setters only store the state; nothing is shown until NextIntroduce or
	/// ActiveCanvasBattle1 runs.
	/// </summary>
	public void ChangeStateIntroDialog(DataDilogIndex state)
    {
        dialogIntroduce = state;
    }

    public void ChangeStateIntroduce(DataIntroduce state)
    {
        dataIntroduce = state;
    }
    public void ChangeStateIntroduce2(DataIntroduce2 state)
    {
        dataIntroduce2 = state;
    }

    /// <summary>
    /// MEC coroutine that yields 0f until status.isComplete turns true, then ends. Callers wait on
    /// its handle with Timing.WaitUntilDone.
    /// </summary>
    public IEnumerator<float> CheckStatusIntroduce(StatusComplete status)
    {
        while (true)
        {
            if (status.isComplete)
            {
                break;
            }
            yield return 0f;
        }
        yield break;
    }

    public void ActiveCanvasBattle1(EnemySixModeButtonClickController enemy6mode)
	{
		// The check happens after TimeDelayIntroCard, so a step change during the delay cancels
		// the popup.
		Timing.CallDelayed(TimeDelayIntroCard,delegate
		{
			if(TutorialController.Instance.Step == TutorialController.StepProgress.Battle1)
			{
				CanvasIntroCard.SetActive(true);
				// Pauses in four places: the Gamemanager flag, map freeze, both coroutine tags and
				// StaticDatagame.IsPause. Each close path resets all four.
				Gamemanager.Instance.IsPauseGamePlan = true;
				Gamemanager.Instance.FrozenAllMap();
				Timing.PauseCoroutines("GP");
				Timing.PauseCoroutines("BT1");
				StaticDatagame.IsPause = true;
				// Enemy ids 14, 7 and 18 map to entries 0, 1 and 2 of listIntroduceCards and
				// IntroduceBgCards. Any other id leaves the card as it was set before.
				if (enemy6mode.IdEnemy == 14)
				{
					introduceCardController.SetUp(listIntroduceCards[0],DataIntroduce2.IntroNameCard1.ToString(),DataIntroduce.IntroCard1.ToString(),IntroduceBgCards[0]);
					
				}
				else if (enemy6mode.IdEnemy == 7)
				{
					introduceCardController.SetUp(listIntroduceCards[1], DataIntroduce2.IntroNameCard2.ToString(), DataIntroduce.IntroCard2.ToString(),IntroduceBgCards[1]);
				}
				else if(enemy6mode.IdEnemy == 18)
				{
					introduceCardController.SetUp(listIntroduceCards[2], DataIntroduce2.IntroNameCard3.ToString(), DataIntroduce.IntroCard3.ToString(),IntroduceBgCards[2]);
				}
				// The close button is taken as the last child of CanvasIntroCard's first child.
				// Its listeners are cleared each time, so only the current enemy's handler runs.
				var button =  CanvasIntroCard.transform.GetChild(0).GetChild(CanvasIntroCard.transform.GetChild(0).childCount-1).GetComponent<Button>();
				button.onClick.RemoveAllListeners();
				button.onClick.AddListener(delegate
				{
					// Card 18 leads into the second dialog round and leaves play paused until that
					// dialog is closed. Other cards resume play at once.
					if(enemy6mode.IdEnemy == 18)
					{
						dialogIntroduce = DataDilogIndex.IntroPlayer2;
						BackgroundStory.gameObject.SetActive(false);
						Timing.CallDelayed(1.5f,delegate
						{
							InitIntroduce();
						});
					}
					else
					{
						Gamemanager.Instance.IsPauseGamePlan = false;
						Gamemanager.Instance.ReleaseAllMap();
						Timing.ResumeCoroutines("GP");
						Timing.ResumeCoroutines("BT1");
						StaticDatagame.IsPause = false;
					}
					introduceCardController.GetComponent<DotweenController>().RestartAnimation("scaslfsgsgfa1");
				});
			}
		});
		
	}

	public void ChangeStateCardBattleToLock(int index)
	{
		StateListCardBattle[index] = StateSlotCard.Lock;
	}
	/// <summary>
	/// Forced-pick flow for Battle1, run under the "BT1" tag so the card popups can pause it.
	/// </summary>
	IEnumerator<float> handleBattle1(int index)
	{
		StatusComplete statusIntroduceCard = new StatusComplete();
		// A slot already handled exits at once, which keeps repeated calls from stacking pollers.
		if(IsObligatory[index])
		{
			yield break;
		}
		IsObligatory[index] = true;
		// When slot 1 is forced while slot 0's state is Lock, card 0 is locked now.
		if(index == 1 && StateListCardBattle[0] == StateSlotCard.Lock)
		{
			ListCardBattle[0].Lock();
		}
		if(!IsSelectd)
		{
			// The "GP" coroutines pause after TimeDelayObligatorySelect2, whether or not the pick
			// condition has been met by then.
			Timing.CallDelayed(TimeDelayObligatorySelect2,
				() => {
					PauseCoroutineGp();
				});
			IsCallActiveGuide = false;
			runable = Run.EachFrame(() => {
				// Fires once energy reaches the card's EnergytoSpawn (>=) while its countdown is
				// running.
				if(GuiLevelController.Instance.EnergyBarController.EnergyValue >= ListCardBattle[index].EnergytoSpawn &&
					    ListCardBattle[index].GetCountdownTime().IsRunning)
				{
					if(!IsCallActiveGuide)
					{
						ActiveGuide(true);
					}

					StateListCardBattle[index] = StateSlotCard.ObligatorySelect;
					ApplyObligatory(index);
					// Locks the other two of slots 0–2, so the forced card is the only choice
					// while time is stopped.
					for(int i = 0; i < 3; i++)
					{
						if(i != index)
						{
							ListCardBattle[i].Lock();
						}
					}
					IsFrozen = true;
					FrozenAllMap();
					RestoreCooldownCard(index);
					statusIntroduceCard.isComplete = true;
					IsSelectd                      = true; 
					runable.Abort();
				}
			});
		}
		
		// Waits until the poller sets isComplete. If IsSelectd was already true, no poller exists,
		// nothing completes the status, and the coroutine keeps waiting.
		var checkStatushandle = Timing.RunCoroutine(CheckStatusIntroduce(statusIntroduceCard));
		yield return Timing.WaitUntilDone(checkStatushandle);
	}

	public void ChangeStateCardBattleToObligatory(int index)
	{
		// Cleared first, so the next forced pick always starts a poller in the Battle2 branch.
		IsSelectd = false;
		if(TutorialController.Instance.Step == TutorialController.StepProgress.Battle1)
		{
			Timing.RunCoroutine(handleBattle1(index), "BT1");
		}
		else if(TutorialController.Instance.Step == TutorialController.StepProgress.Battle2)
		{
			// Battle2 path: pauses "GP", then turns spawning back on for every card, reversing
			// Start's Battle2 setup.
			PauseCoroutineGp();
			foreach(EnemySixModeButtonClickController item in ListCardBattle)
			{
				item.GetComponent<SpawnEnemyController>().enabled = true;
			}
			if(IsObligatory[index])
			{
				return;
			}
			IsObligatory[index] = true;
			if(!IsSelectd)
			{
				IsCallActiveGuide = false;
				// Delayed to the next update. ReloadTime is set to 0 around the reset and
				// SetSpellMode(false), then set to TimeReloadForSpell.
				Timing.CallDelayed(0,
					() => {
										ListCardBattle[index].ReloadTime = 0f;
										ListCardBattle[index]._ReSetButtonRunning();
										ListCardBattle[index].SetSpellMode(false);
										ListCardBattle[index].ReloadTime = TimeReloadForSpell;
										runable = Run.EachFrame(() => {
											// Uses a strict >, unlike Battle1's >=. With energy
											// exactly equal to EnergytoSpawn this poller keeps
											// waiting.
											if(GuiLevelController.Instance.EnergyBarController.EnergyValue > ListCardBattle[index].EnergytoSpawn && ListCardBattle[index].GetIsRunning())
											{

												if(!IsCallActiveGuide)
												{
													ActiveGuide(true);
												}
												StateListCardBattle2[index] = StateSlotCard.ObligatorySelect;
												// Flags TutorialController that a forced pick is
												// active. Slots 0–3, other than the chosen one, are
												// then locked.
												TutorialController.Instance.ExistObligatory = true;
												ApplyObligatory(index);
												for(int i = 0; i < 4; i++)
												{
													if(i != index)
													{
														ListCardBattle[i].Lock();
													}
												}
												IsFrozen = true;
												FrozenAllMap();
												IsSelectd                      = true;
												runable.Abort();
												ListCardBattle[index].ReloadTime = TimeReloadForSpell;
											}
										});
					});
			}
		}
	}

	public void ChangeStateCardBattleToNormal(int index)
	{
		StateListCardBattle[index] = StateSlotCard.Normal;
	}
	public void ChangeStateCardBattleToAvaiable(int index)
	{
		StateListCardBattle[index] = StateSlotCard.Avaiable;
	}
	public void ApplyObligatory(int index)
	{
		// BackScene is activated without the null check InitBattle1 uses, so it must be assigned.
		// The effect shows only in Battle1 (see EnableEffect).
		SixModeController.GetComponent<DotweenController>().RestartAnimation("punch" + index);
		EnableEffect(index);
		BackScene.SetActive(true);
	}
	public void ReductionCooldownCard(int index)
	{
		// Scales from the captured default, not the current value, so repeated calls don't
		// compound: 8 s at 25 percent stays 6 s.
		ListCardBattle[index].ReloadTime  = DefaultReloadTimes[index] * (1 - PercentReductionTimeReloads[index] / 100f);
	}
	public void RestoreCooldownCard(int index)
	{
	}

	

	/// <summary>
	/// Slot counts 3, 4 and 5 match the cards left visible for Battle1, Battle2 and Battle3. Every
	/// slot but index leaves spell mode and has its button reset.
	/// </summary>
	public void ResetAllCard(int index)
	{
		if(TutorialController.Instance.Step == TutorialController.StepProgress.Battle1)
		{
			for(int i = 0; i < 3; i++)
			{
				if(i != index)
				{
					ListCardBattle[i].SetSpellMode(false);
					ListCardBattle[i]._ReSetButtonRunning();
					
				}
			}
		}
		else if(TutorialController.Instance.Step == TutorialController.StepProgress.Battle2)
		{
			for(int i = 0; i < 4; i++)
			{
				if(i != index)
				{
					ListCardBattle[i].SetSpellMode(false);
					ListCardBattle[i]._ReSetButtonRunning();
				}
			}
		}
		else if (TutorialController.Instance.Step == TutorialController.StepProgress.Battle3)
		{
			for(int i = 0; i < 5; i++)
			{
				if(i != index)
				{
					ListCardBattle[i].SetSpellMode(false);
					ListCardBattle[i]._ReSetButtonRunning();
				}
			}
		}
	}

	public void IsSelectedTrue()
	{
		// Same flag the pollers set after a pick. ChangeStateCardBattleToObligatory clears it
		// again.
		IsSelectd = true;
	}

	public void ActiveArrowForSpellThunder()
	{
		ArrowGuideThunder.SetActive(true);
	}
	
	public void EnableEffect(int index)
	{
		// Obligatory effects are shown only during Battle1. Other steps get the punch animation
		// and BackScene from ApplyObligatory without this effect.
		if(TutorialController.Instance.Step == TutorialController.StepProgress.Battle1)
		{
            ListEffectObligatory[index].SetActive(true);
		}
	}
	#endregion
}
