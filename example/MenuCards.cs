// The Cards tab of the "Menu" scene: the three battle decks with their select buttons, the
// collection (one card per enemy id, dragged onto a deck slot through CardToMove), the cards not
// found yet, the card view with its skills, upgrade button and coin offer, and the previewed units.
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static partial void MenuCards(global::GuiMenuController gui, GameObject canvas)
        {
            // The menu's canvas renders with the main camera (Screen Space - Camera): one canvas unit is
            // one screen point from the screen's centre, so a dragged card follows the pointer.
            var cam = Camera.main;
            canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            canvas.GetComponent<Canvas>().worldCamera = cam;
            // Puts the canvas at the camera's x and y on the z = 0 plane, so the canvas centre
            // lies on the camera's axis.
            canvas.transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, 0);
            // Orthographic size is half the view's height in world units, so 2 * orthographicSize
            // / Screen.height is world units per pixel; with size 5 and a 1000-pixel screen the
            // scale is 0.01, so 100 canvas units span one world unit.
            canvas.transform.localScale = Vector3.one * (2 * cam.orthographicSize / Screen.height);
            // MenuShop adds this component only when it is absent, so this call comes first and
            // the canvas ends with one.
            canvas.AddComponent<NotifficationController>();
            // Counts the collection cards, the not-found cards and the previewed units; the same
            // value goes to CardView, so the preview array lines up with the collection by index
            // k. With a count of zero no cards are built.
            int count = StaticDatagame.MaxEnemyCount - 1;

            // The decks: a strip of three that slides the chosen one to the area's centre, where the
            // dragged copy (CardToMove) lives in the same space as the slots.
            var area = Build.UI("BattleDecks", gui.Card.gameObject);
            // Puts the deck area 300 units above the Cards panel's centre; the collection sits
            // below it.
            area.transform.localPosition = new Vector3(0, 300, 0);
            var decks = gui.Card.BattleDeckController = area.AddComponent<BattleDeckController>();
            // Matches the 400-unit spacing of the decks below, so sliding the strip by one Length
            // moves the next deck into the area's centre.
            decks.Length = 400;
            decks.RectBattleDeck = Build.UI("DeckStrip", area).GetComponent<RectTransform>();
            // One select button per deck; the array and the loop both use three, and ButtonId
            // below is the index into it.
            decks._battleSelectButtonArray = new BattleSelectButton[3];
            for (int d = 0; d < 3; d++)
            {
                // With d = 0, 1 and 2 the decks sit at x = -400, 0 and 400, so the middle deck
                // starts centred.
                Deck("Deck" + (d + 1), decks.RectBattleDeck.gameObject, false).transform.localPosition = new Vector3(400 * d - 400, 0, 0);
                // The select buttons are parented to the area, not to the sliding strip, so they
                // stay put while the decks move.
                var select = decks._battleSelectButtonArray[d] = Build.Button("BattleSelect" + (d + 1), area).gameObject.AddComponent<BattleSelectButton>();
                // Zero-based, matching the deck's place in the strip.
                select.ButtonId = d;
                select.Lock = Build.Picture("Lock", select.gameObject, "decklock").gameObject;
            }
            // A full card button, so it has every part needed to copy any card's looks; it is a
            // child of the area, not the strip, and hidden until a drag starts.
            gui.CardToMove = Hidden(CardButton("CardToMove", area).gameObject).transform;

            // The collection and, below it, the cards not found yet.
            gui.CardScroll = Build.UI("CardScroll", gui.Card.gameObject).AddComponent<ScrollRect>();
            // Puts the scrolling list 150 units below the Cards panel's centre.
            gui.CardScroll.transform.localPosition = new Vector3(0, -150, 0);
            gui.CardScroll.content = Build.UI("CardList", gui.CardScroll.gameObject).GetComponent<RectTransform>();
            // The collection and the not-found block are both children of the scroll content, so
            // they scroll together.
            var collection = gui.Card.CardCollectionController = Build.UI("Collection", gui.CardScroll.content.gameObject).AddComponent<CardController>();
            var notFound = gui.Card.CardNotFoundController = Build.UI("NotFound", gui.CardScroll.content.gameObject).AddComponent<CardNotFoundController>();
            // The not-found block starts 500 units below the collection's first row.
            notFound.transform.localPosition = new Vector3(0, -500, 0);
            for (int k = 0; k < count; k++)
            {
                // A grid of seven columns 150 units apart, x from -450 to 450, each row 150 lower;
                // k = 9 gives column 2, row 1, so (-150, -150). The not-found card with the same k
                // takes the same offset in its own grid.
                var place = new Vector3(-450 + 150 * (k % 7), -150 * (k / 7), 0);
                var card = CardButton("Collection" + (k + 1), collection.gameObject).gameObject;
                card.transform.localPosition = place;
                // Makes this card draggable onto a deck slot; its shadow starts hidden.
                var move = card.AddComponent<ButtonMoveController>();
                move.Shadow = Hidden(Build.Picture("Shadow", card, "cardshadow").gameObject).transform;
                // Clips named for the drag's start and for the drop.
                move.clip = new AudioClip { name = "cardback" };
                move.clipDoneDrag = new AudioClip { name = "carddrop" };
                card.AddComponent<DotweenController>();

                // The locked card for the same index; a plain button with its own frame and icon,
                // not a CardButton.
                var locked = Build.Button("NotFound" + (k + 1), notFound.gameObject).gameObject;
                locked.transform.localPosition = place;
                var view = locked.AddComponent<EnemyNotFoundViewController>();
                view.Frame = locked.AddComponent<Image>();
                // Four frame sprites, one per rarity, picked by the view controller.
                view.RarityFrames = Build.Sprites("notfoundbg", 4);
                view.Icon = Build.Picture("Icon", locked);
                locked.AddComponent<EnemyCardLockInfomation>();
                locked.AddComponent<ViewCardLock>();
            }

            // Runs last, after the collection is built; the view object comes from Menu, which
            // creates it before calling this method.
            CardView(gui, gui.ViewCardController, count);
        }

        /// <summary>The card view: name, level and stars, figures, cards against the target, skills, X, upgrade.</summary>
        static void CardView(global::GuiMenuController gui, ViewCardController view, int count)
        {
            // Shows the card's rarity as a picture and a name, using the four rarity sprites.
            var type = view.gameObject.AddComponent<ConfigutionViewType>();
            // The card view's root picture; it starts hidden and every part below is a child of
            // it, so showing or hiding it shows or hides the whole view.
            var panel = view.ViewObject = Hidden(Build.Picture("CardView", view.gameObject, "cardview").gameObject);
            type.TypeImage = Build.Picture("Rarity", panel);
            type.Type = Build.Label("RarityName", panel);
            // Copies the four rarity sprites into a list.
            type.listViewSpritesType = new List<Sprite>(Build.Sprites("rarity", 4));
            view.HeroNameText = Build.Label("CardName", panel);
            view.LevelText = Build.Label("CardLevel", panel);
            view.InfoMaxLevel = Build.Label("CardMaxLevel", panel);
            view.StarIcon = new GameObject[5];
            // Five star pictures, Star1 to Star5, all with the same sprite; the view turns them on
            // or off.
            for (int i = 0; i < 5; i++) view.StarIcon[i] = Build.Picture("Star" + (i + 1), panel, "star").gameObject;
            // Damage and health get the richer Figure label, with a bonus line, a count-up and a
            // punch tween; the other figures are plain labels.
            view.DamageText = Figure("Damage", panel);
            view.HealthText = Figure("Health", panel);
            view.TargetText = Build.Label("Target", panel);
            view.SpeedText = Build.Label("Speed", panel);
            view.AttackSpeedText = Build.Label("AttackSpeed", panel);
            view.AttackRangeText = Build.Label("AttackRange", panel);
            // The bar is nested in its background, the same layout CardButton uses, so the bar's
            // width can be set against the background's.
            view.CardBar = Build.Picture("CardBar", Build.UI("CardBarBg", panel), "cardbar").rectTransform;
            view.CardInfomationText = Build.Label("CardCount", panel);
            view.Floating = Build.Picture("CardsFull", panel, "cardfull").gameObject;
            view.NormalArrow = Build.Picture("Arrow", panel, "arrow").gameObject;
            view.FullArrow = Build.Picture("UpgradeArrow", panel, "upgradearrow").gameObject;

            // The skill slots, each with its lock and the level that opens it, and the panel that tells of it.
            var about = Hidden(Build.Picture("SkillInfo", panel, "skillpanel").gameObject);
            // The loop runs to this array's length, so resizing it here changes the number of
            // skill slots.
            view.Skill = new GameObject[2];
            for (int i = 0; i < view.Skill.Length; i++)
            {
                var slot = Build.Picture("Skill" + (i + 1), panel).gameObject;
                var skill = slot.AddComponent<ViewInformationSkill>();
                skill.Lock = Build.Picture("SkillLock", slot);
                Build.Label("UnlockLevel", skill.Lock.gameObject);
                // The view keeps the lock object, not the slot, for each skill.
                view.Skill[i] = skill.Lock.gameObject;
                // Every slot shares the one info panel; each pass adds another icon, name, details
                // and line to it, so the panel holds one set per slot.
                skill.skillPanel = about;
                skill.PanelSkill = about.GetComponent<Image>();
                skill.Icon = Build.Picture("SkillIcon", about);
                skill.Name = Build.Label("SkillName", about);
                skill.Infos = Build.Label("SkillInfos", about);
                skill.LineBreak = Build.Picture("SkillLine", about);
                // Sprites for the panel and its divider line, open and locked.
                skill.PanelAvaiable = Sprite.Create("skillpanel");
                skill.PanelLocked = Sprite.Create("skillpanellock");
                skill.lineBreak = Sprite.Create("skillline");
                skill.lineBreakLocked = Sprite.Create("skilllinelock");
            }

            var x = view.XButton = Build.Button("CardX", panel);
            // The X button gets its own Image so its sprite can switch between the on and off
            // sprites stored on the view.
            x.gameObject.AddComponent<Image>();
            view.XButtonSprite = Sprite.Create("x");
            view.DisabaleXButtonSprite = Sprite.Create("xoff");
            var close = x.gameObject.AddComponent<XButton>();
            // The close handler acts on the card panel's RectTransform.
            close._transform = panel.GetComponent<RectTransform>();
            // Persistent listeners run in the order added: first the panel closes, then the enemy
            // preview is turned off.
            x.onClick.AddPersistentListener(close.TaskOnClick);
            x.onClick.AddPersistentListener(view.DiableEnemyPreview);

            // The bottom area holds the upgrade button.
            view.Bottom = Build.UI("Bottom", panel);
            var button = Build.Button("UpgradeCard", view.Bottom);
            view.Upgrade_Button = button.gameObject;
            var upgrade = button.gameObject.AddComponent<UpgradeEnemyButton>();
            upgrade.BG = button.gameObject.AddComponent<Image>();
            upgrade.BG.sprite = Sprite.Create("upgradebutton");
            upgrade.title = Build.Label("UpgradeTitle", button.gameObject, "UPGRADE");
            upgrade.Icon = Build.Picture("UpgradeCoin", button.gameObject, "coin");
            // The same cost label is given to both the button and the view.
            upgrade.CoinUpgrade = view.CoinUpgrade = Build.Label("UpgradeCost", button.gameObject);
            // The cost counts up or down to a new value instead of jumping to it.
            view.CoinUpgrade.gameObject.AddComponent<SlidingNumber>();
            // The lock over the upgrade button starts hidden.
            view.UpgradeButtonLock = Hidden(Build.Picture("UpgradeLock", button.gameObject, "upgradelock").gameObject).GetComponent<Image>();
            upgrade.clipNotEnoughCoin = new AudioClip { name = "notenoughcoin" };
            var sound = button.gameObject.AddComponent<SfxButtonController>();
            // Set with a sound that plays at full volume.
            sound.IsRemoveListener = true;
            sound.clip = new AudioClip { name = "upgrade" };
            sound.volume = 1f;
            // The coin offer is a child of the view object, not of the card panel, so hiding the
            // panel leaves it as it is.
            upgrade.CoinTrade = Hidden(Build.Picture("CoinTrade", view.gameObject, "cointrade").gameObject);
            Build.Label("CoinTradeText", upgrade.CoinTrade, "Not enough coins. Get more?");
            // Its yes button runs the upgrade button's coin-trade handler.
            Build.Button("CoinTradeYes", upgrade.CoinTrade, upgrade.TaskOnClickButtonYesCoinTrade);

            // One previewed unit per enemy id, hidden until its card is viewed, with the unit's animations.
            var units = Prefabs.Gamemanager.GetComponent<global::Gamemanager>().CharacterPrefabs;
            var preview = gui.EnemyPreview;
            // The spot on the card panel where the viewed unit is shown.
            preview.Position = Build.Object("PreviewSpot", panel).transform;
            preview.YPositionIndex = 1f;
            // One skeleton per collection card, same length and order.
            preview.EnemyArray = new SkeletonAnimation[count];
            for (int k = 0; k < count; k++)
            {
                var unit = Hidden(Build.Object("Preview" + (k + 1), preview.gameObject));
                var skeleton = preview.EnemyArray[k] = unit.AddComponent<SkeletonAnimation>();
                // Shares the prefab unit's skeleton data asset instead of loading its own.
                skeleton.skeletonDataAsset = units[k].GetComponent<SkeletonAnimation>().skeletonDataAsset;
                // Each unit plays Idle on a loop while it is shown.
                skeleton.AnimationName = "Idle";
                skeleton.loop = true;
                unit.AddComponent<AnimationController>();
            }
            // Menu built the preview hidden; it is shown here, while each unit inside it stays
            // hidden until its card is viewed.
            preview.gameObject.SetActive(true);
        }

        /// <summary>A figure of the view, with its bonus at the next level, its count-up and its punch.</summary>
        static Text Figure(string name, GameObject parent)
        {
            var text = Build.Label(name, parent);
            // A child label that holds the bonus at the next level.
            Build.Label("Bonus", text.gameObject);
            text.gameObject.AddComponent<SlidingNumber>();
            // AutoPlay is off, so the punch runs only when started from code.
            text.gameObject.AddComponent<DOTweenAnimation>().autoPlay = false;
            return text;
        }
    }
}
