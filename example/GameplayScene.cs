// The battle scene, "Gameplay": the camera, the battle's hub (GuiLevelController) with its energy
// bar, areas, hand of six cards, tower views, pause, win and defeat panels. UI objects sit at their
// screen points (an overlay canvas: 1920x1080); the battlefield's world runs from x -31 to 31.
using System;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void RegisterGameplay()
        {
            // The builder always uses the default flag, so this path gives the defeat panel
            // Replay, not ReplayTutorial.
            SceneManager.AddSceneBuilder("Gameplay", () => Gameplay());
        }

        /// <summary>
        /// Places a UI object at a screen point and sets its size. The cast requires a
        /// RectTransform, which Build.UI objects carry.
        /// </summary>
        static GameObject At(GameObject go, float x, float y, float w, float h)
        {
            go.transform.position = new Vector3(x, y, 0f);
            ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
            return go;
        }

        static void Gameplay(bool tutorial = false)
        {
            // The camera sits at z -10 with an orthographic half-height of 18. Its shake component
            // is given the canvas's Canvas next.
            var shake = Build.MainCamera(new Vector3(0, 0, -10), 18f).gameObject.AddComponent<CameraShake>();
            // The canvas root holds the hub and every panel below.
            var canvas = Build.UI("Canvas");
            shake.canvas = canvas.AddComponent<Canvas>();
            var hub = canvas.AddComponent<GuiLevelController>();
            hub.Loader = Build.Object("SceneLoader", canvas).AddComponent<bl_SceneLoader>();

            var top = Build.UI("Top", canvas);
            hub.Top = top.AddComponent<DotweenController>();
            // The two tower views sit along the top, at x 200 and x 1720 of the 1920 width.
            hub.PlayerTowerView = TowerView("PlayerTower", top, 200f);
            hub.EnemyTowerView = TowerView("EnemyTower", top, 1720f);

            var main = Build.UI("MainGamePlay", canvas);
            hub.MainGamePlay = main.AddComponent<DotweenController>();
            // The choose area is centred at (960, 650) and measures 1920 by 600, so it spans the
            // full width from y 350 to 950.
            hub.ChooseArea = (RectTransform)At(Build.UI("ChooseArea", main), 960f, 650f, 1920f, 600f).transform;
            hub.SpellArea = (RectTransform)Build.Picture("SpellArea", main, "spellarea").transform;
            hub.SpellArea.gameObject.SetActive(false);

            var bar = Build.UI("EnergyBar", main);
            var energy = bar.AddComponent<EnergybarController>();
            energy.EnergyBackground = (RectTransform)At(Build.UI("EnergyBackground", bar), 960f, 290f, 1000f, 40f).transform;
            energy.NumberEnergy = Build.Label("NumberEnergy", bar);
            energy.NumberEnergy.gameObject.AddComponent<SlidingNumber>();
            // Pips are counted from MaxEnergy and lit from Current, as they stand on the
            // controller just added.
            energy.EnergyArray = new GameObject[energy.MaxEnergy];
            for (int i = 0; i < energy.MaxEnergy; i++)
            {
                energy.EnergyArray[i] = Build.Picture("Energy" + (i + 1), bar, "energy").gameObject;
                // Only the first Current pips start lit: with Current 3, Energy1 to Energy3 are
                // on.
                energy.EnergyArray[i].SetActive(i < energy.Current);
            }
            hub.EnergyBarController = energy;

            var hand = Build.UI("Hand", main);
            hand.AddComponent<DotweenController>();
            var six = hand.AddComponent<EnemySixModeButtonController>();
            six._enemySixModeButtonClickControllerArray = new EnemySixModeButtonClickController[StaticDatagame.MaxSlotBattleDeck];
            // Hand cards sit 200 apart from x 460. With six slots they fall at 460, 660 and so on
            // up to 1460, centred on 960.
            for (int i = 0; i < StaticDatagame.MaxSlotBattleDeck; i++) six._enemySixModeButtonClickControllerArray[i] = Card("Card" + i, hand, i, 460f + i * 200f);
            // The dragged card is built at x -1000 under the canvas, not the hand. Card returns
            // null for it, so the hub looks it up by name as a direct child.
            Card("CardToMove", canvas, 0, -1000f, false);
            hub.CardToMove = canvas.transform.Find("CardToMove");

            // The button is wired persistently to the hub's ShowPausePanel.
            Build.Button("Pause", canvas, hub.ShowPausePanel);
            hub.CanvasBG = Build.Picture("CanvasBG", canvas, "canvasbg").gameObject;
            hub.CanvasBG.SetActive(false);
            hub.PausePanel = PausePanel(canvas);
            hub.WinPanel = WinPanel(canvas);
            hub.ViewLevelUpController = LevelUpView(canvas);
            hub.GemLevelUp = 10;
            Build.Object("AdmobController", canvas).AddComponent<AdmobController>();
            var defeat = Build.Picture("Defeat", canvas, "defeat").gameObject.AddComponent<DefeatController>();
            // Six event names, one per ten levels from 1 to 60, set beside RangeLevelTracking 10.
            defeat.NameEvent = new List<string> { "lose_1_10", "lose_11_20", "lose_21_30", "lose_31_40", "lose_41_50", "lose_51_60" };
            defeat.RangeLevelTracking = 10;
            // The tutorial flag decides which replay method the button calls. Back and Upgrade get
            // no handler.
            defeat.btnRePlay = Build.Button("Replay", defeat.gameObject, tutorial ? defeat.ReplayTutorial : defeat.Replay);
            defeat.btnBack = Build.Button("Back", defeat.gameObject);
            defeat.btnUpgrade = Build.Button("Upgrade", defeat.gameObject);
            defeat.gameObject.SetActive(false);
            hub.DefeatPanel = defeat;
            hub.Message = Build.UI("Message", canvas);
            hub.MessageText = Build.Label("MessageText", hub.Message);
            // The message box and its text child start hidden.
            hub.Message.SetActive(false);
        }

        /// <summary>The win: its banner (pressed, it drops the chest), the level's chest whose presses reveal
        /// two cards, the coins and the exp one at a time, and the summary with x2 coins and Next.</summary>
        static WinController WinPanel(GameObject canvas)
        {
            var win = Build.UI("Win", canvas);
            var controller = win.AddComponent<WinController>();
            controller.NameEvent = new List<string> { "win_1_10", "win_11_20", "win_21_30", "win_31_40", "win_41_50", "win_51_60" };
            controller.RangeLevelTracking = 10;
            win.AddComponent<DotweenController>();
            var chest = win.AddComponent<RewardChest>();
            // The chest's btn is a Button on the win panel's own object.
            chest.btn = win.AddComponent<Button>();
            var banner = Prefabs.Pop(Build.Picture("ImageWin", Build.UI("Banner", win), "win").gameObject, 0.5f);
            // When the banner has popped in, this listener asks the win controller for
            // "ChestDrop", the id given to the chest's pop below.
            banner.onComplete.AddListener(() => controller.GetChestReward("ChestDrop"));

            chest.chest = Build.UI("Chest", win);
            chest.ChestAnimation = chest.chest.AddComponent<Button>();
            chest.chest.AddComponent<SfxButtonController>();
            chest.ChestImage = chest.chest.AddComponent<ChestImageAnimationController>();
            // One time scale is set for each chest kind the loop builds, wood then gold.
            chest.ChestImage.TimeScales = new List<float> { 1f, 1f };
            chest.ChestImage.ListChestAnimations = new List<ChestAnimationController>();
            foreach (var kind in new[] { "ChestWood", "ChestGold" })
            {
                // Each sprite is named by the kind in lower case, for example chestwood. Each
                // chest gets Idle and a 0.5 s animation2 and starts hidden.
                var go = Build.Picture(kind, chest.chest, kind.ToLower()).gameObject;
                go.AddComponent<SkeletonAnimation>().skeletonDataAsset = Prefabs.Skeleton(("Idle", 1f), ("animation2", 0.5f));
                chest.ChestImage.ListChestAnimations.Add(go.AddComponent<ChestAnimationController>());
                go.SetActive(false);
            }
            // The chest's drop is its own pop, tagged ChestDrop and not auto-played, so it waits
            // for the banner's request. When it completes, it loads the rewards.
            var drop = Prefabs.Pop(chest.chest, 0.5f);
            drop.id = "ChestDrop";
            drop.autoPlay = false;
            drop.onComplete.AddPersistentListener(chest.LoadDataRewards);

            // Two card slots match CountCardInChest 2 set in BattleParts. One coin slot and one
            // exp slot follow.
            chest.CardNumber1 = Reveal("CardNumber1", win, RevealCard);
            chest.CardNumber2 = Reveal("CardNumber2", win, RevealCard);
            chest.CoinNumber1 = Reveal("CoinNumber1", win, go => go.AddComponent<CoinCardData>().CoinText = Build.Label("Coins", go));
            chest.ExpNumber1 = Reveal("ExpNumber1", win, go => go.AddComponent<ExpCardData>().ExText = Build.Label("Exp", go));

            chest.Content = Build.UI("Content", win);
            chest.contentTransform = Build.UI("Prizes", chest.Content).transform;
            // The summary reuses the cached prize assets from Prefabs, so every win summary shares
            // the same three.
            chest.CardPrefabShow = Prefabs.CardShow;
            chest.CoinCardPrefabShow = Prefabs.CoinShow;
            chest.ExPCardPrefabShow = Prefabs.ExpShow;
            // The x2 coins button carries an Amount label child.
            chest.HasUsingButtonX2Coin = true;
            chest.BtnX2Coins = Build.Button("BtnX2Coins", chest.Content);
            Build.Label("Amount", chest.BtnX2Coins.gameObject);
            chest.BtnNextMenu = Build.Button("BtnNextMenu", chest.Content);
            // Next, the summary content and the whole win panel all start hidden.
            chest.BtnNextMenu.gameObject.SetActive(false);
            chest.Content.SetActive(false);
            win.SetActive(false);
            return controller;
        }

        /// <summary>One prize shown out of the chest; when it has popped in, the chest can be pressed again.</summary>
        static GameObject Reveal(string name, GameObject win, Action<GameObject> build)
        {
            var go = Build.UI(name, win);
            build(go);
            // After its 0.3 s pop, each prize calls SetInteracable on its own DotweenController.
            // It starts hidden.
            Prefabs.Pop(go, 0.3f).onComplete.AddPersistentListener(go.AddComponent<DotweenController>().SetInteracable);
            go.SetActive(false);
            return go;
        }

        /// <summary>A card revealed from a chest, with every part ChestCardata sets.</summary>
        internal static void RevealCard(GameObject go)
        {
            // Besides a border and icon, the card gets name, type, level, bonus and collection
            // texts plus normal and full bars with arrows. The effect and the New marker start
            // hidden.
            var card = go.AddComponent<ChestCardata>();
            card.Boder = Build.Picture("Border", go);
            card.ImageIcon = Build.Picture("Icon", go);
            card.Name = Build.Label("Name", go);
            card.Type = Build.Label("Type", go);
            card.Level = Build.Label("Level", go);
            card.BonusText = Build.Label("Bonus", go);
            card.InfomationCardCollection = Build.Label("Collection", go);
            card.NormalImage = Build.Picture("Bar", go, "cardbar").transform;
            card.FullImage = Build.Picture("FullBar", go, "cardbarfull").transform;
            card.NormalArrow = Build.UI("Arrow", go);
            card.FullArrow = Build.UI("FullArrow", go);
            card.EffectNew = Build.UI("EffectNew", go);
            card.NewCard = Build.Picture("New", go, "newcard");
            card.EffectNew.SetActive(false);
            card.NewCard.gameObject.SetActive(false);
        }

        /// <summary>The view of a user level gained in the battle; once it has popped in, a press closes it.</summary>
        static LevelUpController LevelUpView(GameObject canvas)
        {
            // The view is itself a button over all its parts. Once its 0.5 s pop completes,
            // SetClose runs.
            var view = Build.Button("LevelUp", canvas).gameObject.AddComponent<LevelUpController>();
            view.PanelLevelUp = Build.Picture("PanelLevelUp", view.gameObject, "levelup").gameObject;
            view.Spin = Build.Picture("Spin", view.gameObject, "spin").gameObject;
            view.LevelUpImg = Build.Picture("LevelUpImg", view.gameObject, "levelupimg");
            view.CharacterImg = Build.Picture("CharacterImg", view.gameObject, "hero");
            view.HP = Build.Label("HP", view.gameObject);
            view.GEM = Build.Label("GEM", view.gameObject);
            Prefabs.Pop(view.gameObject, 0.5f).onComplete.AddPersistentListener(view.SetClose);
            view.gameObject.SetActive(false);
            return view;
        }

        static UIGamePlayController TowerView(string name, GameObject parent, float x)
        {
            // Each tower view is 300 by 100 at y 1000, with level, health and icon children.
            var view = At(Build.UI(name, parent), x, 1000f, 300f, 100f).AddComponent<UIGamePlayController>();
            view.Level = Build.Label("Level", view.gameObject);
            view.Health = Build.Label("Health", view.gameObject);
            view.Icon = Build.Picture("Icon", view.gameObject);
            return view;
        }

        /// <summary>A card of the hand: cost, icons, level, border, the cooldown, and its touch zone.</summary>
        static EnemySixModeButtonClickController Card(string name, GameObject parent, int index, float x, bool inHand = true)
        {
            // Every card is 180 by 220 centred at y 120, so it spans y 10 to 230.
            var go = At(Build.UI(name, parent), x, 120f, 180f, 220f);
            // Hand cards get EnemySixModeButtonClickController and the dragged copy gets
            // EnemyButtonClickController. The hand's component is cast back to its own type on
            // return.
            var card = inHand ? go.AddComponent<EnemySixModeButtonClickController>() : go.AddComponent<EnemyButtonClickController>();
            card.IdButton = index;
            card.Boder = Build.Picture("Border", go);
            card.EnemyIconColor = Build.Picture("Icon", go);
            card.EnergyToSpawnText = Build.Label("Cost", go);
            card.Level = Build.Label("Level", go);
            card.XSpell = Build.Picture("XSpell", go, "xspell");
            card.XSpell.gameObject.SetActive(false);
            card.EnemyIcon = Build.Picture("BlackIcon", go);
            // The black icon carries an empty Scale child.
            Build.UI("Scale", card.EnemyIcon.gameObject);
            // The dragged copy stops here: it gets no cooldown, Initialization or spawn
            // controller.
            if (!inHand) return null;
            Build.UI("Cooldown", go).AddComponent<CountDownTimeController>();
            // Initialization runs only once every child above exists.
            card.Initialization();
            // The card's own rect is its touch zone.
            go.AddComponent<SpawnEnemyController>().TouchZone = (RectTransform)go.transform;
            return (EnemySixModeButtonClickController)card;
        }

        static PauseController PausePanel(GameObject canvas)
        {
            var panel = Build.UI("PausePanel", canvas);
            var pause = panel.AddComponent<PauseController>();
            pause.Container = Build.UI("Container", panel);
            // All four buttons sit in one container, each wired persistently to its
            // PauseController method.
            Build.Button("Continue", pause.Container, pause.Continute);
            Build.Button("Quit", pause.Container, pause.Quit);
            Build.Button("QuitOK", pause.Container, pause.QuitOK);
            Build.Button("QuitCancel", pause.Container, pause.QuitCancel);
            pause.ImgPause = Build.Picture("ImgPause", panel, "pause");
            pause.ImgQuit = Build.Picture("ImgQuit", panel, "quit");
            pause.Title_Quit = Build.Label("TitleQuit", panel, "Quit the battle?");
            // The panel, its images and the quit title start hidden.
            panel.SetActive(false);
            return pause;
        }
    }
}
