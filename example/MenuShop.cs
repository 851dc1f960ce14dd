// What is inside the Menu scene's Shop panel: the product items of each section (card offers,
// chests, gems, coins), the two free card deals, the shop's message window, and the chest that a
// bought chest opens in (ShopBuyChestObject). The store's product table and its purchase listener
// sit on the game manager, which lasts across scenes, as the store's own prefab would.
using System.Collections.Generic;
using DG.Tweening;
using SIS;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Fills the shop panel that Menu made and ShopList laid out; it runs after MenuCards.
        /// </summary>
        static partial void MenuShop(global::GuiMenuController gui, GameObject canvas)
        {
            // MenuCards already added a NotifficationController, so this adds one only when
            // MenuShop runs on a canvas without it.
            if (canvas.GetComponent<NotifficationController>() == null) canvas.AddComponent<NotifficationController>();
            var shop = gui.Shop.gameObject;
            shop.AddComponent<NotificationScheduleController>();
            // Children 0 to 3 of this panel are the card offers, chests, gems and coins sections,
            // in ShopList's order.
            var list = gui.Shop.ViewTextShop.contentPanel;

            var offers = list.GetChild(0).gameObject;
            // Three card offers with product ids card_offer_0 to card_offer_2, zero-based while
            // their object names run 1 to 3; each has an empty price text and a card button
            // inside.
            gui.Shop.CardOffers = new IAPItem[3];
            for (int i = 0; i < 3; i++)
            {
                gui.Shop.CardOffers[i] = Item("CardOffer" + (i + 1), "card_offer_" + i, offers, "");
                CardButton("OfferCard", gui.Shop.CardOffers[i].gameObject);
            }
            // The free deal: Common cards, deal id 0, 4 hours; Deal sets its minutes and seconds
            // to 0, so 4:00:00.
            Deal("FreeDeal", offers, DailyDealController.TypeCard.Free, CardInShopController.TypeCardInShop.Common, 4, 0);
            // The daily deal: Rare cards, deal id 1, 23 hours; Deal adds 59 minutes and 59
            // seconds, so 23:59:59.
            Deal("DailyDeal", offers, DailyDealController.TypeCard.Daily, CardInShopController.TypeCardInShop.Rare, 23, 1);

            // The price texts of the chests and coin packs match the gem prices in the product
            // table of ShopParts.
            Item("RareChest", "rare_chest_1", list.GetChild(1).gameObject, "210");
            Item("EpicChest", "epic_chest_1", list.GetChild(1).gameObject, "320");
            Item("LegendChest", "legend_chest_1", list.GetChild(1).gameObject, "1600");
            string[] gems = { "$0.99", "$4.99", "$9.99", "$19.99", "$49.99", "$99.99" };
            // Gem packs are numbered from 1, gem_pack_1 to gem_pack_6.
            for (int i = 0; i < gems.Length; i++) Item("GemPack" + (i + 1), "gem_pack_" + (i + 1), list.GetChild(2).gameObject, gems[i]);
            Item("MonthlyPack", "monthly_pack", list.GetChild(2).gameObject, "$4.99");
            string[] coins = { "60", "500", "4500" };
            for (int i = 0; i < coins.Length; i++) Item("CoinPack" + (i + 1), "coin_pack_" + (i + 1), list.GetChild(3).gameObject, coins[i]);

            // The store's message window starts hidden; its X and its OpenChest button both close
            // the message.
            var store = shop.AddComponent<ShopManager>();
            store.errorWindow = Hidden(Build.Picture("Message", shop, "message").gameObject);
            store.errorText = Build.Label("MessageText", store.errorWindow);
            store.Xbutton = Build.Button("MessageX", store.errorWindow, store.CloseMessage);
            var confirm = store.errorWindow.AddComponent<ConfirmController>();
            confirm.Claim = Build.Button("OpenChest", store.errorWindow, store.CloseMessage);
            // The OpenChest button starts hidden.
            Hidden(confirm.Claim.gameObject);

            // The chest a purchase opens in starts hidden under the canvas.
            gui.ShopBuyChestObject = Hidden(Build.UI("ShopBuyChest", canvas));
            ChestInShop(gui.ShopBuyChestObject);
        }

        /// <summary>A product's entry: a button that buys it, with its price, detail and sold-out mark.</summary>
        static IAPItem Item(string name, string productId, GameObject section, string price)
        {
            var button = Build.Button(name, section);
            var item = button.gameObject.AddComponent<IAPItem>();
            // Pressing the entry starts the purchase of its product id.
            button.onClick.AddPersistentListener(item.Purchase);
            item.productId = productId;
            // A one-element array holding the price label.
            item.price = new[] { Build.Label("Price", button.gameObject, price) };
            item.detail = Build.UI("Detail", button.gameObject);
            // The sold-out mark starts hidden.
            item.SoldOut = Hidden(Build.Picture("SoldOut", button.gameObject, "soldout").gameObject);
            return item;
        }

        /// <summary>A free card deal: its card, countdown and progress; the deal button claims it.</summary>
        static void Deal(string name, GameObject section, DailyDealController.TypeCard kind, CardInShopController.TypeCardInShop rarity, int hours, int id)
        {
            var go = Build.UI(name, section);
            var deal = go.AddComponent<DailyDealController>();
            // The deal kind goes on the deal; the card's rarity goes on the free-card controller.
            deal.typeCard = kind;
            var reward = go.AddComponent<DailyReward>();
            var free = go.AddComponent<CardFreeInShopController>();
            free.typeCard = rarity;
            free.cardButton = CardButton(name + "Card", go);
            // The claim button calls the deal's Claim.
            reward.timerButton = Build.Button(name + "Claim", go, deal.Claim);
            reward.timeLabel = Build.Label("ClaimLabel", reward.timerButton.gameObject);
            reward.CooldownTime = Build.Label("Cooldown", go);
            reward._progress = Hidden(Build.Picture("Progress", go, "progress").gameObject).GetComponent<Image>();
            deal.Collected = Hidden(Build.Picture("Collected", go, "collected").gameObject);
            reward.hours = hours;
            // Deal id 0 adds nothing to the hours; deal id 1 adds 59 minutes and 59 seconds.
            reward.minutes = 59 * id;
            reward.seconds = 59 * id;
            // Each deal's timer key comes from its name, so the two deals keep separate timers.
            reward.KeyTimer = name + "Timer";
            // Local notification ids 10 and 11 for deal ids 0 and 1.
            reward.IdNotificationLocal = 10 + id;
            reward.Title = "Free card";
            reward.Message = "A free card is waiting in the shop";
        }

        /// <summary>The chest a bought chest opens in: each press reveals a card or the coins, then the list of all.</summary>
        static void ChestInShop(GameObject parent)
        {
            var go = Build.Picture("ChestReward", parent, "chestbg").gameObject;
            var btn = go.AddComponent<Button>();
            go.AddComponent<DotweenController>();
            var reward = go.AddComponent<RewardChestInShop>();
            reward.btn = btn;
            // The chest starts with empty reward data.
            reward.DataChest = new InitialDataCreate.DataChestReward(0, new List<int>(), 0, new List<int>(), new List<int>(), 0);
            var pop = Build.UI("ChestPop", Build.UI("ChestBox", go));
            pop.AddComponent<DotweenController>();
            // The box pops to full scale in 0.3 seconds; when it ends, the rewards load.
            var tween = pop.AddComponent<DOTweenAnimation>();
            tween.id = "Scale001";
            tween.animationType = DOTweenAnimation.AnimationType.Scale;
            tween.endValueV3 = Vector3.one;
            tween.duration = 0.3f;
            tween.onComplete.AddPersistentListener(reward.LoadDataRewards);
            reward.chest = Build.UI("Chest", go);
            reward.ChestAnimation = Build.Button("ChestAnimation", go);
            reward.ChestAnimation.gameObject.AddComponent<SfxButtonController>();
            reward.ChestImage = Build.UI("ChestImage", go).AddComponent<ChestImageAnimationController>();
            var spine = Build.Object("ChestSpine", reward.ChestImage.gameObject).AddComponent<Spine.Unity.SkeletonAnimation>();
            // The chest's Spine skeleton gets a new data asset built here, with an animation named
            // animation2 added to its skeleton data.
            spine.skeletonDataAsset = ScriptableObject.CreateInstance<Spine.Unity.SkeletonDataAsset>();
            spine.skeletonDataAsset.GetSkeletonData(true).animations.Add(new Spine.Animation("animation2", 1f));
            reward.ChestImage.ListChestAnimations = new List<ChestAnimationController> { spine.gameObject.AddComponent<ChestAnimationController>() };
            reward.ChestImage.TimeScales = new List<float> { 1f, 1f };
            reward.Content = Hidden(Build.UI("Content", go));
            reward.contentTransform = reward.Content.transform;
            // Three hidden confirm controllers under the chest's parent.
            reward.ConfirmController1 = Hidden(Build.UI("ConfirmController1", parent)).AddComponent<ConfirmController>();
            reward.ConfirmController2 = Hidden(Build.UI("ConfirmController2", parent)).AddComponent<ConfirmController>();
            reward.ConfirmController3 = Hidden(Build.UI("ConfirmController3", parent)).AddComponent<ConfirmController>();
            // Card and coin prefabs for the reveal and for the final list.
            reward.CardPrefab = Prefabs.ChestCard;
            reward.CoinCardprefab = Prefabs.ChestCoin("ChestCoin", false);
            reward.CardPrefabShow = Prefabs.ChestCardShown;
            reward.CoinCardPrefabShow = Prefabs.ChestCoin("ChestCoinShown", true);
        }
    }

    public static partial class Prefabs
    {
        /// <summary>
        /// Built on first use and kept in static fields, so each prefab is made once.
        /// </summary>
        static GameObject chestCard, chestCardShown;
        /// <summary>
        /// Keyed by name, so each coin prefab name is built once; the shop chest uses two names.
        /// </summary>
        static readonly Dictionary<string, GameObject> chestCoins = new Dictionary<string, GameObject>();

        // The store's product table (prices in gems as the purchase listener takes them; card offers in
        // coins; no fund: real money) and the listener that pays out each purchase.
        static partial void ShopParts(GameObject go, global::Gamemanager gm)
        {
            // The product table sits on the game manager object passed in.
            var store = go.AddComponent<IAPManager>();
            string[] gemPriced = { "rare_chest_1", "epic_chest_1", "legend_chest_1", "coin_pack_1", "coin_pack_2", "coin_pack_3" };
            int[] prices = { 210, 320, 1600, 60, 500, 4500 };
            // Paired by index: rare_chest_1 costs 210 gems, and so on to coin_pack_3 at 4500.
            for (int i = 0; i < gemPriced.Length; i++) store.products.Add(new IAPObject { id = gemPriced[i], fund = StaticDatagame.Gem, price = prices[i] });
            // Gem packs and the monthly pack get only an id: no fund and no price.
            for (int i = 1; i <= 6; i++) store.products.Add(new IAPObject { id = "gem_pack_" + i });
            store.products.Add(new IAPObject { id = "monthly_pack" });
            // Card offers are paid in coins, with no price set here.
            for (int i = 0; i < 3; i++) store.products.Add(new IAPObject { id = "card_offer_" + i, fund = StaticDatagame.Coin });
            // The listener that pays out purchases goes on the same object.
            go.AddComponent<IAPListener>();
        }

        /// <summary>A revealed card of the shop chest; its pop-in ends by letting the player press on.</summary>
        public static GameObject ChestCard => chestCard ?? (chestCard = Asset("ChestCard", go =>
        {
            // Built once through Asset and kept in chestCard; the coalescing assignment fills the
            // field on first read.
            go.AddComponent<RectTransform>();
            Scenes.RevealCard(go);
            // Its pop-in, when done, makes the chest pressable again.
            PopIn(go, true);
        }));

        /// <summary>A card in the chest's final list; its pop-in ends by showing the next.</summary>
        public static GameObject ChestCardShown => chestCardShown ?? (chestCardShown = Asset("ChestCardShown", go =>
        {
            go.AddComponent<RectTransform>();
            SummaryCard(go);
            // Its pop-in, when done, moves on to the next card.
            PopIn(go, false);
        }));

        /// <summary>The chest's coins, revealed (shown false) or in the final list (shown true).</summary>
        public static GameObject ChestCoin(string name, bool shown)
        {
            // Builds the prefab only if no prefab is stored under this name, then returns the
            // stored one.
            if (!chestCoins.ContainsKey(name)) chestCoins[name] = Asset(name, go =>
            {
                go.AddComponent<RectTransform>();
                Build.Picture("CoinIcon", go, "coin");
                go.AddComponent<CoinCardData>().CoinText = Build.Label("Coins", go);
                // Revealed coins (shown false) get the reveal ending; coins in the final list move
                // on to the next.
                PopIn(go, !shown);
            });
            return chestCoins[name];
        }

        /// <summary>
        /// Adds a 0.3-second scale tween to full size and picks what runs when it ends:
        /// SetInteracable for a reveal, NextForShop otherwise.
        /// </summary>
        static void PopIn(GameObject go, bool reveal)
        {
            var dotween = go.AddComponent<DotweenController>();
            var tween = go.AddComponent<DOTweenAnimation>();
            tween.animationType = DOTweenAnimation.AnimationType.Scale;
            tween.endValueV3 = Vector3.one;
            tween.duration = 0.3f;
            // One branch is wrapped as a System.Action so both branches of the conditional have a
            // common type.
            tween.onComplete.AddPersistentListener(reveal ? new System.Action(dotween.SetInteracable) : dotween.NextForShop);
        }
    }
}
