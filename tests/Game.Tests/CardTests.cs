// The Cards tab of the Menu scene as the host builds it: the decks and the collection, a card
// dragged into a deck, the card view and its upgrade.
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class CardTests
    {
        /// <summary>
        /// Callers append a y and then release at x 1110 with the same y, so Drag + "840;up 1110
        /// 840" drops the pressed card at (1110, 840).
        /// </summary>
        const string Drag = "down 510 390;move 910 390;move 1110 ";

        /// <summary>Past the tutorial at user level 11, with card 1 found outside the deck.</summary>
        static Play CardsPlayer()
        {
            // SetSaved only rewrites keys already in the file, and PastTutorial's first run has
            // written them; a level and a count for card 1 make it found outside the deck.
            var play = MenuTests.PastTutorial();
            play.SetSaved(StaticDatagame.EnemyLevel + "1", 1);
            play.SetSaved(StaticDatagame.Enemycard + "1", 1);
            play.SetSaved(StaticDatagame.UserLevel, 11);
            return play;
        }

        [Fact]
        public void DraggingACardOntoADeckSlotPutsItThere()
        {
            using (var play = CardsPlayer())
            {
                // Each show prints the scene header, so after the split shows[k] holds the k-th
                // show and whatever was logged before the next one.
                var shows = play.Run("wait 2;click Level1;click PrepareX;click UpgradeButton;show;" + Drag + "540;up 1110 540;show;" + Drag + "840;up 1110 840;show;click BattleSelect2;show;down 1110 390;move 1510 390;move 1210 840;up 1210 840;show;click MapButton;wait 1;click Level1;show").Split("[Menu]");
                // The six deck cards plus card 1 are found, and 7 found with 12 not found make 19
                // cards in the collection.
                Assert.Equal(7, Regex.Matches(shows[1], "Collection\\d+ \\[").Count);
                Assert.Equal(12, Regex.Matches(shows[1], "NotFound\\d+ \\[").Count);
                Assert.Matches("Deck1Card1 .*\\n.*enemy14(.*\\n)+.*Deck1Card2 .*\\n.*enemy7(.*\\n)+.*Deck1Card3 .*\\n.*enemy18(.*\\n)+.*Deck1Card4 .*\\n.*enemy17(.*\\n)+.*Deck1Card5 .*\\n.*enemy8(.*\\n)+.*Deck1Card6 .*\\n.*enemy13", shows[1]);
                Assert.Matches("Deck1Card1 .*\\n.*enemy14", shows[2]);
                // The drop at y 540 changes nothing: Deck1Card1 still holds card 14 and card 1
                // gets no InDeck mark.
                Assert.Matches("Collection1 .*\\n.*enemy1\\]\\n(.*\\n){3}.*Collection2", shows[2]);
                // The drop at y 840 puts card 1 on Deck1Card1 in place of card 14, and the InDeck
                // mark moves from card 14 to card 1.
                Assert.Matches("Deck1Card1 .*\\n.*enemy1\\]\\n", shows[3]);
                Assert.Matches("Collection1 .*\\n.*enemy1\\]\\n(.*\\n){3}.*InDeck", shows[3]);
                Assert.Matches("Collection5 .*\\n.*enemy14\\]\\n(.*\\n){3}.*Collection6", shows[3]);
                Assert.DoesNotContain("InDeck", shows[4]);
                Assert.Matches("Deck2Card2 .*\\n.*enemy14(.*\\n)+.*Collection5 .*\\n.*enemy14\\]\\n(.*\\n){3}.*InDeck", shows[5]);
                Assert.Matches("Preparation(.*\\n)+.*Deck2Slot2\n.*Deck2Card2 .*\n.*enemy14", shows[6]);
                Assert.DoesNotContain("Deck2Slot1", shows[6]);
                // The keys read as deck index from 0, then slot from 1: 01 holds card 1, 12 holds
                // card 14 in deck 2, and the bare key holds the selected deck.
                Assert.Equal(1, play.Saved(StaticDatagame.BattleDeck + "01"));
                Assert.Equal(14, play.Saved(StaticDatagame.BattleDeck + "12"));
                Assert.Equal(1, play.Saved(StaticDatagame.BattleDeck));
            }
        }

        [Fact]
        public void UpgradeSpendsCoinsAndCardsAndSavesTheGame()
        {
            using (var play = CardsPlayer())
            {
                // Two spare cards meet the 2/2 that the card view shows, and 500 coins cover its
                // upgrade cost of 20.
                play.SetSaved(StaticDatagame.Enemycard + "7", 2);
                var shows = play.Run("wait 2;click UpgradeButton;click Collection2;wait 1;show;click UpgradeCard;wait 1;show;click CardX;show").Split("[Menu]");
                Assert.Contains("CardName \"Spearman\"\n      CardLevel \"1\"", shows[1]);
                Assert.Contains("Damage \"35\"", shows[1]);
                Assert.Contains("Health \"180\"", shows[1]);
                Assert.Contains("CardCount \"2/2\"", shows[1]);
                Assert.Contains("UpgradeCost \"20\"", shows[1]);
                Assert.Contains("CardLevel \"2\"", shows[2]);
                Assert.Contains("Coins \"480\"", shows[2]);
                // shows[1] runs up to the second show, so it also holds what the upgrade click
                // logged.
                Assert.Contains("Cloud save skipped", shows[1]);
                Assert.Matches("Collection2 .*\\n.*enemy7\\]\\n.*LEVEL 2", shows[3]);
                // 500 - 20 = 480 coins, and both spare cards are used up.
                Assert.Equal(480, play.Saved(StaticDatagame.Coin));
                Assert.Equal(2, play.Saved(StaticDatagame.EnemyLevel + "7"));
                Assert.Equal(0, play.Saved(StaticDatagame.Enemycard + "7"));
                Assert.True(new FileInfo(Path.Combine(play.DataPath, "infdefBundle.lu")).Length > 0);
            }
        }

        [Fact]
        public void TooFewCardsOrCoinsLeaveTheCardAsItIs()
        {
            using (var play = CardsPlayer())
            {
                const string upgrade = "wait 2;click UpgradeButton;click Collection2;wait 1;click UpgradeCard;show;click CoinTradeYes;wait 1;show";
                // With the card count as first saved, the upgrade button is drawn off.
                Assert.Contains("UpgradeCard [image upgradebutton] [button, off]", play.Run(upgrade));
                play.SetSaved(StaticDatagame.Enemycard + "7", 2);
                // Two cards but only 10 coins, short of the 20: the upgrade offers a coin trade,
                // Yes opens the shop, and the coins and the level stay as they were.
                play.SetSaved(StaticDatagame.Coin, 10);
                var shows = play.Run(upgrade).Split("[Menu]");
                Assert.Contains("CoinTradeYes [button]", shows[1]);
                Assert.Contains("ShopBG", shows[2]);
                Assert.Equal(10, play.Saved(StaticDatagame.Coin));
                Assert.Equal(1, play.Saved(StaticDatagame.EnemyLevel + "7"));
            }
        }
    }
}
