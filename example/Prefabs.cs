// The prefabs, built in code once as assets (outside every scene) with the inspector values the
// prefab files would hold. Instantiate makes the running copies.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    public static partial class Prefabs
    {
        static GameObject gamemanager, guiMenuController, guiController;

        static GameObject Asset(string name, System.Action<GameObject> build)
        {
            var go = GameObject.CreatePrefab(name);
            Engine.Build(() => build(go));
            return go;
        }

        /// <summary>The game manager with its data components and a new player's starting values.</summary>
        public static GameObject Gamemanager => gamemanager ?? (gamemanager = Asset("Gamemanager", go =>
        {
            var initial = go.AddComponent<InitialDataCreate>();
            initial.IdEnemy = new List<int> { 7, 8, 13, 14, 17, 18 };
            initial.BattleDeckId = new List<int> { 14, 7, 18, 17, 8, 13 };
            initial.InitSlotBattle = StaticDatagame.MaxSlotBattleDeck;
            initial.Coin = 500;
            initial.Gem = 50;
            initial.Exp = 0;
            initial.Level = 1;
            initial.Stamina = 20;
            initial.RangeActive = 11;
            initial.CurrentRegion = 0;

            var gm = go.AddComponent<global::Gamemanager>();
            gm.InitialData = initial;
            gm.ChestData = go.AddComponent<ChestRewardController>();
            gm.ChestShopData = go.AddComponent<ChestShopController>();
            gm.EnemyChestShopController = go.AddComponent<EnemyInChestShopController>();
            gm.CardShopData = go.AddComponent<CardInShopController>();
            gm.Tutorial = go.AddComponent<TutorialController>();
            gm.Tutorial.StateTutorial = EStateTutorials.DONE;
            gm.cloudSaveSystem = go.AddComponent<GPG_CloudSaveSystem>();
            gm.Level = new int[StaticDatagame.MaxEnemyCount - 1];
            gm.BottomSumCardReward = 2;
            gm.TopSumCardReward = 4;
            gm.MaxCardInchestFree = 2;
            gm.MaxCardInchestRare = 3;
            gm.MaxCardInchestEpic = 4;
            gm.MaxCardInchestLegend = 4;
            gm.IconEnemy = Build.Sprites("enemy", StaticDatagame.MaxEnemyCount - 1);
            gm.IconEnemyLock = Build.Sprites("enemylock", StaticDatagame.MaxEnemyCount - 1);
            gm.TypeCardBG = Build.Sprites("cardbg", 4);
            gm.TypeCardBG2ForShop = Build.Sprites("shopcardbg", 4);
            gm.IconBlackEnemy = Sprite.Create("enemyblack");
            MenuParts(go, gm);
            BattleParts(go, gm);
            ShopParts(go, gm);
        }));

        // Each scene's part of the game manager prefab, in the file of that scene's builder.
        static partial void MenuParts(GameObject go, global::Gamemanager gm);
        static partial void BattleParts(GameObject go, global::Gamemanager gm);
        static partial void ShopParts(GameObject go, global::Gamemanager gm);

        /// <summary>The GUI hub that Loading makes, with the Google logout control that a Play Games sign-in answered there shows.</summary>
        public static GameObject GuiMenuController => guiMenuController ?? (guiMenuController = Asset("GuiMenuController", go =>
        {
            var setting = Build.UI("Setting", go).AddComponent<SettingController>();
            go.AddComponent<global::GuiMenuController>().Setting = setting;
            setting.LogoutGoogle = Build.Button("LogoutGoogle", setting.gameObject).gameObject;
            setting.LogoutGoogle.SetActive(false);
        }));

        /// <summary>The object the first scene makes once: the sound manager and its music source.</summary>
        public static GameObject GuiController => guiController ?? (guiController = Asset("GuiController", go =>
        {
            go.AddComponent<SoundManager>().AudioResources = go.AddComponent<AudioSource>();
        }));
    }
}
