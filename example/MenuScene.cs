// The "Menu" scene, built anew at each load: the menu's hub (GuiMenuController) with the tab bar,
// the top bar, the panels the tabs open (map, shop, cards, arena, settings), the preparation
// before a battle and the profile view. What is inside the Cards and Shop panels comes from
// MenuCards and MenuShop.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Partial method declarations whose bodies are in the other two partial files; a partial
        /// void with no body would make its call in Menu vanish.
        /// </summary>
        static partial void MenuCards(global::GuiMenuController gui, GameObject canvas);
        static partial void MenuShop(global::GuiMenuController gui, GameObject canvas);

        /// <summary>
        /// Builds the scene in an order the later steps rely on: the panels and the view objects
        /// come before MenuCards and MenuShop, which read them, and Settings comes before Profile,
        /// which finds the social-login controller under the canvas.
        /// </summary>
        static void Menu()
        {
            // The camera that MenuCards later gives to the canvas.
            Build.MainCamera(new Vector3(0, 40, -10));
            var canvas = Build.UI("MenuCanvas");
            // The Canvas goes on here, but its render mode and camera are set in MenuCards.
            canvas.AddComponent<Canvas>();
            var gui = canvas.AddComponent<global::GuiMenuController>();
            gui.CurrentIndex = 3;
            // Ten icons and ten lock icons, indexed by skill.
            gui.IconSkills = Build.Sprites("skill", 10);
            gui.IconSkillLocks = Build.Sprites("skilllock", 10);

            // The panels, each with its background; the map is the one open at load.
            gui.MapBGs = new GameObject[6];
            // Six map backgrounds, map1 to map6, one per region built by Regions; unlike the other
            // panels' backgrounds they are not hidden.
            for (int r = 0; r < 6; r++) gui.MapBGs[r] = Build.Picture("MapBG" + (r + 1), canvas, "map" + (r + 1)).gameObject;
            gui.Level = Build.UI("Levels", canvas);
            gui.RegionControllers = Regions(gui.Level);
            gui.ShopBG = Hidden(Build.Picture("ShopBG", canvas, "shopbg").gameObject);
            gui.Shop = Hidden(Build.UI("Shop", canvas)).AddComponent<ShopController>();
            // Builds the four shop sections first; MenuShop later fills them by child index.
            gui.Shop.ViewTextShop = ShopList(gui.Shop.gameObject);
            gui.CardBG = Hidden(Build.Picture("CardBG", canvas, "cardbg").gameObject);
            // An empty, hidden Cards panel; MenuCards fills it.
            gui.Card = Hidden(Build.UI("Cards", canvas)).AddComponent<CardViewManager>();
            gui.ArenaBG = Hidden(Build.Picture("ArenaBG", canvas, "arenabg").gameObject);
            // The arena panel is a single label.
            gui.Arena = Hidden(Build.Label("Arena", canvas, "Arena").gameObject);
            gui.SettingBG = Hidden(Build.Picture("SettingBG", canvas, "settingbg").gameObject);
            gui.Setting = Settings(canvas);
            gui.PrepareBG = Hidden(Build.Picture("PrepareBG", canvas, "preparebg").gameObject);
            gui.PreparationPlaySceneController = Preparation(canvas);
            // Hidden here; CardView builds the card view inside it.
            gui.ViewCardController = Hidden(Build.UI("ViewCard", canvas)).AddComponent<ViewCardController>();
            // Hidden here and shown again at the end of CardView, once its units are in place.
            gui.EnemyPreview = Hidden(Build.Object("EnemyPreview", canvas)).AddComponent<EnemyPreview>();

            gui.InfomationUserController = TopBar(canvas);
            // Must run after Settings: the profile's logout button looks up the login controller
            // built there.
            gui.ViewUserController = Profile(canvas);
            Build.Button("ViewUserButton", canvas).gameObject.AddComponent<ViewUserButton>();

            // The tab bar.
            gui.ButtonControllerArea = Build.UI("Tabs", canvas);
            // Each tab's badge is a hidden picture whose count label becomes the tab's
            // notification text.
            gui.Shop_Button = Tab<ShopButton>("ShopButton", gui.ButtonControllerArea);
            gui.Shop_Button.AmountNotification = Badge(gui.Shop_Button.gameObject);
            gui.Upgrade_Button = Tab<UpgradeButton>("UpgradeButton", gui.ButtonControllerArea);
            gui.Upgrade_Button.AmountNotification = Badge(gui.Upgrade_Button.gameObject);
            gui.Arena_Button = Tab<AreaButton>("AreaButton", gui.ButtonControllerArea);
            gui.Arena_Button.AmountNotification = Badge(gui.Arena_Button.gameObject);
            // Only the arena tab has a lock, with its own lock picture.
            var arenaLock = gui.Arena_Button.gameObject.AddComponent<LockButton>();
            arenaLock.SpriteImageLock = Build.Picture("Lock", gui.Arena_Button.gameObject, "lock").gameObject;
            gui.Map_Button = Tab<MapButton>("MapButton", gui.ButtonControllerArea);
            gui.Setting_Button = Tab<SettingButton>("SettingButton", gui.ButtonControllerArea);
            // The settings tab is given the settings panel built above.
            gui.Setting_Button.settingController = gui.Setting;
            Build.Button("QuestButton", canvas).gameObject.AddComponent<QuestButton>();

            // MenuCards runs before MenuShop; both take the same hub and canvas.
            MenuCards(gui, canvas);
            MenuShop(gui, canvas);
        }

        /// <summary>
        /// Deactivates the object and returns it, so a build call can be wrapped and stored in one
        /// expression.
        /// </summary>
        static GameObject Hidden(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Builds a tab whose sprites are named from the lowercased name: "ShopButton" gives
        /// "shopbutton" and "shopbuttonselected". T must have public fields named Normal and
        /// Selected, since GetField returns null for a missing field and SetValue on null throws.
        /// </summary>
        static T Tab<T>(string name, GameObject bar) where T : Component
        {
            var button = Build.Button(name, bar);
            // The starting sprite is the same one stored in Normal.
            button.gameObject.AddComponent<Image>().sprite = Sprite.Create(name.ToLowerInvariant());
            // AutoPlay is off, so the tab's tween runs only when started from code.
            button.gameObject.AddComponent<DOTweenAnimation>().autoPlay = false;
            var tab = button.gameObject.AddComponent<T>();
            var type = typeof(T);
            type.GetField("Normal").SetValue(tab, Sprite.Create(name.ToLowerInvariant()));
            type.GetField("Selected").SetValue(tab, Sprite.Create(name.ToLowerInvariant() + "selected"));
            return tab;
        }

        static Text Badge(GameObject tab)
        {
            // The badge picture starts hidden; the count label inside it is what the caller keeps.
            var badge = Hidden(Build.Picture("Badge", tab, "badge").gameObject);
            return Build.Label("Count", badge);
        }

        /// <summary>Six regions of ten levels (10r+1..10r+10), each with its next and back buttons.</summary>
        static RegionController Regions(GameObject levels)
        {
            // Six regions with ten levels each; a level's number is 10r + i, so r = 2 and i = 3
            // give Level23.
            var regions = Build.UI("Regions", levels).AddComponent<RegionController>();
            regions.LevelControllers = new LevelController[6];
            for (int r = 0; r < 6; r++)
            {
                var region = Build.UI("Region" + (r + 1), regions.gameObject);
                var controller = regions.LevelControllers[r] = region.AddComponent<LevelController>();
                // The region's zero-based index.
                controller.tempCurrentMapRegion = r;
                // Filled in level order, so entry i - 1 in either list belongs to level 10r + i.
                controller.ListCurrents = new System.Collections.Generic.List<GameObject>();
                controller.ListProfiles = new System.Collections.Generic.List<GameObject>();
                for (int i = 1; i <= 10; i++)
                {
                    var button = Build.Button("Level" + (10 * r + i), region);
                    var map = button.gameObject.AddComponent<MapLevel>();
                    map.Level = 10 * r + i;
                    map.LevelText = Build.Label("Number", button.gameObject);
                    map.LockObject = Build.Picture("Locked", button.gameObject, "lock").gameObject;
                    // The current-level mark and the profile frame start hidden on every level.
                    map.CurrentMap = Hidden(Build.Picture("Current", button.gameObject, "current").gameObject);
                    map.ProfileCurrentMap = Hidden(Build.UI("ProfileFrame", button.gameObject));
                    map.Profile = Build.Picture("Profile", map.ProfileCurrentMap);
                    map.SpriteCurrentMapLevel = Sprite.Create("current");
                    map.SpriteCurrentMapLevelClear = Sprite.Create("currentclear");
                    controller.ListCurrents.Add(map.CurrentMap);
                    controller.ListProfiles.Add(map.ProfileCurrentMap);
                }
                // Every region gets a next button pointing at r + 1.
                var next = Build.Button("NextRegion", region).gameObject.AddComponent<NextRegionController>();
                next.regions = regions;
                next.CurrentRegion = r;
                next.NextRegion = r + 1;
                controller._nextRegionController = next;
                // The last region has no region after it, so its next button is hidden.
                if (r == 5) Hidden(next.gameObject);
                // Only regions after the first get a back button, so BackRegion is never below
                // zero.
                if (r > 0)
                {
                    var back = Build.Button("BackRegion", region).gameObject.AddComponent<BackRegionController>();
                    back.regions = regions;
                    back.CurrentRegion = r;
                    back.BackRegion = r - 1;
                }
            }
            return regions;
        }

        /// <summary>The shop's scrolling list: ViewTextShop's sections by index (2 gems, 3 coins).</summary>
        static ViewTextController ShopList(GameObject shop)
        {
            var view = shop.AddComponent<ViewTextController>();
            // The scroll view and its content panel are linked both ways: the view keeps the panel
            // and the ScrollRect scrolls it.
            view.scrollRect = Build.UI("ShopScroll", shop).AddComponent<ScrollRect>();
            view.contentPanel = Build.UI("ShopList", view.scrollRect.gameObject).GetComponent<RectTransform>();
            view.scrollRect.content = view.contentPanel;
            // The order here is the child order MenuShop relies on: 0 card offers, 1 chests, 2
            // gems, 3 coins.
            string[] sections = { "CardOffers", "Chests", "Gems", "Coins" };
            for (int i = 0; i < sections.Length; i++)
                Build.UI(sections[i], view.contentPanel.gameObject).transform.localPosition = new Vector3(0, -400 * i, 0);
            // Both the top and the target start at the first section, card offers.
            view.TopContent = view.contentPanel.GetChild(0);
            view.TarGet = view.contentPanel.GetChild(0);
            view.Content = view.scrollRect.transform;
            view.text = Build.Label("ShopTitle", shop);
            return view;
        }

        static SettingController Settings(GameObject canvas)
        {
            // The settings panel starts hidden, with its login block, the two logout buttons and a
            // music button inside it.
            var setting = Hidden(Build.UI("Setting", canvas)).AddComponent<SettingController>();
            var facebook = Build.UI("Facebook", setting.gameObject).AddComponent<FacebookController>();
            // The login button is shown while logged out; the logged-in block with the avatar
            // starts hidden.
            facebook.FB_Off = Build.Button("FacebookLogin", facebook.gameObject, facebook.Login).gameObject;
            facebook.FB_On = Hidden(Build.UI("FB_On", facebook.gameObject));
            facebook.avatarUser = Build.Picture("Avatar", facebook.FB_On);
            // Both logout buttons start hidden.
            setting.LogoutFacebook = Hidden(Build.Button("LogoutFacebook", setting.gameObject, facebook.Logout).gameObject);
            setting.LogoutGoogle = Hidden(Build.Button("LogoutGoogle", setting.gameObject).gameObject);
            // A runtime listener, not a persistent one, unlike the others in this file.
            setting.LogoutGoogle.GetComponent<Button>().onClick.AddListener(Minevik.social.LeaderboardManager.Logout);
            var music = Build.Button("MusicButton", setting.gameObject).gameObject.AddComponent<SoundButtonController>();
            music.clip = new AudioClip { name = "music" };
            return setting;
        }

        /// <summary>The top bar: level and exp, stamina, coins and gems with their + buttons.</summary>
        static InfomationUserController TopBar(GameObject canvas)
        {
            // The top bar: a level box with badge, exp text and exp bar; a stamina box; and a coin
            // box and a gem box.
            var bar = Build.UI("TopBar", canvas);
            var info = bar.AddComponent<InfomationUserController>();
            var levelBox = Build.UI("LevelBox", bar);
            info.LevelInfomationText = Build.Label("Level", Build.Picture("LevelBadge", levelBox, "levelbadge").gameObject);
            info.LevelExpInfo = Build.Label("Exp", levelBox);
            info.DataExpLevelUser = Build.Picture("ExpBar", levelBox, "expbar");
            info.StaminaText = Build.Label("Stamina", Build.UI("StaminaBox", bar));
            info.AddButtonSprite = Sprite.Create("add");
            info.DisableAddButtonSprite = Sprite.Create("addoff");
            // Funds hands back the add button through out, so the controller keeps it next to the
            // coin text.
            info.CoinText = Funds(bar, "Coin", info.OpenShopCoin, out info.ButtonCoin);
            info.GemText = Funds(bar, "Gem", info.OpenShopGem, out info.ButtonGem);
            return info;
        }

        /// <summary>
        /// Builds one fund box from a name: "Coin" gives CoinBox, a Coins label starting at "0", a
        /// coin icon and an AddCoin button that calls open.
        /// </summary>
        static Text Funds(GameObject bar, string name, System.Action open, out Button add)
        {
            var box = Build.UI(name + "Box", bar);
            var text = Build.Label(name + "s", box, "0");
            // The fund amount counts up or down to a new value.
            text.gameObject.AddComponent<SlidingNumber>();
            Build.Picture(name + "Icon", box, name.ToLowerInvariant());
            add = Build.Button("Add" + name, box, open);
            // The add button's own Image, with the same sprite as the controller's
            // AddButtonSprite.
            add.gameObject.AddComponent<Image>().sprite = Sprite.Create("add");
            return text;
        }

        /// <summary>The screen before a battle: the player's three decks and the level's enemies, X and Fight.</summary>
        static PreparationPlaySceneController Preparation(GameObject canvas)
        {
            // The preparation panel starts hidden; its X button goes back to the map.
            var prepare = Hidden(Build.UI("Preparation", canvas)).AddComponent<PreparationPlaySceneController>();
            prepare.XButton = Build.Button("PrepareX", prepare.gameObject, prepare.BackToMap);
            var decks = Build.UI("PlayerDecks", prepare.gameObject).AddComponent<BattleDeckController>();
            // An empty select-button array: these decks are shown, not switched between.
            decks._battleSelectButtonArray = new BattleSelectButton[0];
            // The three player decks are not given positions here, so each stays at its parent's
            // centre.
            for (int d = 0; d < 3; d++) Deck("Deck" + (d + 1), decks.gameObject, false);
            var enemies = Build.UI("EnemyCards", prepare.gameObject).AddComponent<BattleDeckController>();
            enemies._battleSelectButtonArray = new BattleSelectButton[0];
            // One deck of enemy cards; isEnemy marks every card button in it.
            Deck("Enemies", enemies.gameObject, true);
            // Player decks first, enemies second.
            prepare._battleDeckControllerArray = new[] { decks, enemies };

            var fight = Build.Button("FightButton", prepare.gameObject).gameObject.AddComponent<FightButton>();
            // The Fight label's tween does not play on its own.
            Build.Label("FightLabel", fight.gameObject, "Fight").gameObject.AddComponent<DOTweenAnimation>().autoPlay = false;
            // The fight button gets its own scene loader object inside the panel.
            fight.loader = Build.Object("SceneLoader", prepare.gameObject).AddComponent<bl_SceneLoader>();
            return prepare;
        }

        /// <summary>A row of six card slots, each holding a card button.</summary>
        public static CardController Deck(string name, GameObject parent, bool isEnemy)
        {
            var deck = Build.UI(name, parent).AddComponent<CardController>();
            // One slot per StaticDatagame.MaxSlotBattleDeck, each at x = -250 + 100j; j = 0 gives
            // -250 and j = 5 gives 250.
            for (int j = 0; j < StaticDatagame.MaxSlotBattleDeck; j++)
            {
                var slot = Build.UI(name + "Slot" + (j + 1), deck.gameObject);
                slot.transform.localPosition = new Vector3(-250 + 100 * j, 0, 0);
                // Every card in the deck gets the same isEnemy value.
                CardButton(name + "Card" + (j + 1), slot).isEnemy = isEnemy;
            }
            return deck;
        }

        /// <summary>A card button with every part that CardButtonController sets, pressed to view the card.</summary>
        public static CardButtonController CardButton(string name, GameObject parent)
        {
            var go = Build.Button(name, parent).gameObject;
            var card = go.AddComponent<CardButtonController>();
            // The card's own Image is its background.
            card.CardBg = go.AddComponent<Image>();
            card.EnemyIcon = Build.Picture("Icon", go);
            card.EnemyLevelText = Build.Label("Level", go);
            card.EnergyEnenyText = Build.Label("Cost", go);
            // The count bar sits inside its background, so the bar's size can be set against it.
            card.CardInfomationBg = Build.UI("CardBarBg", go).GetComponent<RectTransform>();
            card.CardInfomation = Build.UI("CardBar", card.CardInfomationBg.gameObject).GetComponent<RectTransform>();
            card.CardInfomationText = Build.Label("Cards", go);
            // The full mark, the upgrade arrow, the new mark and the in-deck shade start hidden;
            // the plain arrow starts shown.
            card.FullCardUpgrade = Hidden(Build.Picture("Full", go, "cardfull").gameObject).GetComponent<Image>();
            card.NormalArrow = Build.UI("Arrow", go);
            card.UpgradeArrow = Hidden(Build.Picture("UpgradeArrow", go, "upgradearrow").gameObject);
            card.Status = Hidden(Build.Picture("New", go, "new").gameObject).GetComponent<Image>();
            card.BlackBG = Hidden(Build.Picture("InDeck", go, "indeck").gameObject).GetComponent<Image>();
            card.Infomation = go.AddComponent<EnemyCardInfomation>();
            // Pressing the card opens its view.
            go.AddComponent<ViewButton>();
            return card;
        }

        /// <summary>The player's profile, opened by ViewUserButton.</summary>
        static ViewUserInfoController Profile(GameObject canvas)
        {
            // The profile starts hidden; it opens from the ViewUserButton and closes from its
            // close button.
            var view = Hidden(Build.UI("Profile", canvas)).AddComponent<ViewUserInfoController>();
            // A one-entry list of default profile pictures.
            view.DefaultImageProfile = new System.Collections.Generic.List<Sprite> { Sprite.Create("profile") };
            view.ImageProfileUser = Build.Picture("Picture", view.gameObject);
            view.NameUser = Build.Label("Name", view.gameObject);
            view.LevelUser = Build.Label("UserLevel", view.gameObject);
            view.CurrentExp = Build.Label("UserExp", view.gameObject);
            view.ExpBar = Build.Picture("UserExpBar", view.gameObject, "expbar").GetComponent<RectTransform>();
            view.Healths = Build.Label("TowerHealth", view.gameObject);
            view.Coins = Build.Label("UserCoins", view.gameObject);
            view.Gems = Build.Label("UserGems", view.gameObject);
            view.CardObtaineds = Build.Label("CardsFound", view.gameObject);
            view.Login = Build.Button("ProfileLogin", view.gameObject);
            // The settings panel is inactive at this point, so the lookup needs includeInactive
            // true to find the login controller; the logout is then wired to it.
            view.Logout = Build.Button("ProfileLogout", view.gameObject, canvas.GetComponentInChildren<FacebookController>(true).Logout);
            view.Invite = Build.Button("ProfileInvite", view.gameObject);
            view.GiftCode = Build.Button("ProfileGiftCode", view.gameObject);
            // The close button calls CloseView with false.
            Build.Button("ProfileClose", view.gameObject).onClick.AddListener(() => view.CloseView(false));
            return view;
        }
    }
}
