// The tutorial's scenes: "GameplayTutorial" is the battle scene with the tutorial's controller (its
// story canvas, card introduction, guide arrows and the box where unit 8 brings on the obligatory
// spell); "MenuTutorial" is the menu with the MenuTutorialController, its Fight leading to
// GameplayTutorial. Also the boss tower of the first tutorial battle, on the Gamemanager prefab.
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void GameplayTutorial()
        {
            Gameplay(true);
            var canvas = GameObject.Find("Canvas");
            var hub = canvas.GetComponent<GuiLevelController>();
            var t = hub.tutorial = Build.Object("BattleTutorialController").AddComponent<BattleTutorialController>();
            t.SixModeController = canvas.GetComponentInChildren<EnemySixModeButtonController>();
            t.ListCardBattle = new List<EnemySixModeButtonClickController>(t.SixModeController._enemySixModeButtonClickControllerArray);
            t.ListArrowGuide = new List<GameObject>();
            t.ListEffectObligatory = new List<GameObject>();
            foreach (var card in t.ListCardBattle)
            {
                t.ListEffectObligatory.Add(Hidden(Build.Picture("Obligatory", card.gameObject, "obligatory").gameObject));
                // The card's last child: the arrow that guides the player to a card that can be played.
                t.ListArrowGuide.Add(Hidden(Build.Picture("Arrow", card.gameObject, "arrow").gameObject));
                Tween(card.Boder.gameObject, "punch" + card.IdButton);
            }
            // Battle1: a card played plays its tween (SpawnEnemyController.Doplay), whose end introduces
            // the card, lets the battle go on and makes the next card the obligatory one.
            for (int i = 0; i < 3; i++)
            {
                int index = i;
                var card = t.ListCardBattle[i];
                var played = Tween(card.gameObject, null).onComplete;
                if (i == 0) played.AddListener(() => t.ActiveGuide(false));
                if (i == 0) played.AddListener(() => t.StartTutorial2(index));
                played.AddListener(() => t.ResetAllCard(index));
                played.AddListener(t.ResetFrozenAllMap);
                played.AddListener(t.ContinuteCoroutineGp);
                played.AddListener(() => t.ListEffectObligatory[index].SetActive(false));
                played.AddListener(() => t.BackScene.SetActive(false));
                played.AddListener(() => t.ActiveCanvasBattle1(card));
                if (i < 2) played.AddListener(() => t.ChangeStateCardBattleToObligatory(index + 1));
            }
            t.PercentReductionTimeReloads = new List<float> { 50f, 50f, 50f, 50f, 0f, 0f };
            t.TimeFrozenForSelectCard = 3f;
            t.TimeDelayObligatorySelect1 = t.TimeDelayObligatorySelect2 = t.TimeDelayObligatorySelect4 = 1f;
            t.TimeReloadForSpell = 1f;
            var normal = BattleTutorialController.StateSlotCard.Normal;
            var locked = BattleTutorialController.StateSlotCard.Lock;
            t.StateListCardBattle = new List<BattleTutorialController.StateSlotCard> { BattleTutorialController.StateSlotCard.ObligatorySelect, locked, locked };
            t.StateListCardBattle2 = new List<BattleTutorialController.StateSlotCard> { normal, normal, normal, BattleTutorialController.StateSlotCard.Avaiable };
            t.BackScene = Hidden(Build.Picture("BackScene", canvas, "backscene").gameObject);
            t.ArrowGuideThunder = Hidden(Build.Picture("ArrowGuideThunder", canvas, "arrow").gameObject);

            // The story: the two speakers' dialogs over the battle; a press on either goes on.
            t.StoryCanvas = Hidden(Build.UI("StoryCanvas", canvas));
            t.BackgroundStory = Build.Picture("BackgroundStory", t.StoryCanvas, "story");
            t.HightLightIntro = Build.Picture("HightLightIntro", t.StoryCanvas);
            t.HightLightIntro.gameObject.AddComponent<Button>();
            t.ProfilePlayer = Profile("ProfilePlayer", t.StoryCanvas, "player");
            t.ProfileEnemy = Profile("ProfileEnemy", t.StoryCanvas, "boss");

            // The introduction of a new card; its last button closes it.
            t.CanvasIntroCard = Hidden(Build.UI("CanvasIntroCard", canvas));
            var panel = Build.UI("IntroCard", t.CanvasIntroCard);
            var intro = t.introduceCardController = panel.AddComponent<IntroduceCardController>();
            var close = panel.AddComponent<DotweenController>();
            Tween(panel, "scaslfsgsgfa1").onComplete.AddListener(() => close.DisableObject(t.CanvasIntroCard));
            intro.imageInfoBgCard = Build.Picture("CardBg", panel);
            intro.imageInfoCard = Build.Picture("CardImage", panel);
            intro.nameInfoCard = Build.Label("CardName", panel).gameObject.AddComponent<Localize>();
            intro.descriptionInfoCard = Build.Label("CardText", panel).gameObject.AddComponent<Localize>();
            Build.Button("IntroCardOk", panel);
            t.listIntroduceCards = new List<Sprite>(Build.Sprites("introcard", 3));
            t.IntroduceBgCards = new List<Sprite>(Build.Sprites("introcardbg", 3));

            // Unit 8 walking into this box calls for the obligatory spell, cast in the locked area.
            var box = Build.Object("BoxTutorial");
            box.transform.position = new Vector3(8f, -3.5f, 0f);
            var collider = box.AddComponent<BoxCollider2D>();
            collider.isTrigger = true;
            collider.size = new Vector2(1f, 20f);
            collider.enabled = false;
            var boxTutorial = t.BoxTutorial = box.AddComponent<BoxTutorialController>();
            boxTutorial.SpellArea = hub.ChooseArea;
            boxTutorial.LockChooseSpellArea = (RectTransform)At(Hidden(Build.UI("LockChooseSpellArea", canvas)), 1260f, 650f, 400f, 600f).transform;
            boxTutorial.defautChooseArea = (RectTransform)At(Hidden(Build.UI("DefaultChooseArea", canvas)), 960f, 650f, 1920f, 600f).transform;
        }

        /// <summary>A short tween, played from code by its id (or, without one, by the object it sits on).</summary>
        static DOTweenAnimation Tween(GameObject go, string id)
        {
            var tween = go.AddComponent<DOTweenAnimation>();
            tween.id = id;
            tween.animationType = DOTweenAnimation.AnimationType.Scale;
            tween.endValueV3 = Vector3.one;
            tween.duration = 0.3f;
            tween.autoPlay = false;
            return tween;
        }

        static ProfileController Profile(string name, GameObject parent, string who)
        {
            var go = Hidden(Build.UI(name, parent));
            var profile = go.AddComponent<ProfileController>();
            profile.profileCharacter = Build.Picture("Character", go);
            profile.ProfileCharacterSprites = new List<Sprite>(Build.Sprites(who, 2));
            profile.backgroundDialog = Build.Picture("Dialog", go);
            profile.backgroundDialog.gameObject.AddComponent<Button>();
            profile.DialogSprites = new List<Sprite>(Build.Sprites(who + "dialog", 2));
            profile.textDialog = Build.Label("Text", profile.backgroundDialog.gameObject);
            profile.textDialog.gameObject.AddComponent<Localize>();
            profile.textDialog.gameObject.AddComponent<TW_Regular>();
            return profile;
        }

        static void MenuTutorial()
        {
            Menu();
            Build.Object("MenuTutorialController").AddComponent<MenuTutorialController>();
            GameObject.Find("MenuCanvas").GetComponentInChildren<FightButton>(true).NextSceneName = "GameplayTutorial";
        }
    }

    public static partial class Prefabs
    {
        /// <summary>The boss that stands for the enemy tower in the first tutorial battle: it attacks as each unit comes out.</summary>
        static void Boss(GameObject go)
        {
            go.AddComponent<TowerAnimationController>();
            var effect = Build.Object("BossEffect", go);
            effect.AddComponent<SkeletonAnimation>().skeletonDataAsset = Skeleton(("aniamtion", 0.5f));
            effect.SetActive(false);
            go.AddComponent<ActiveEffectReference>().skeleton = effect.GetComponent<SkeletonAnimation>();
        }
    }
}
