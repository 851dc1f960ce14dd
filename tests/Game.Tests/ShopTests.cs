// The shop as the host builds it, for a player past the tutorial: chests and coin packs for gems,
// gem packs that billing leaves unpaid, the card offers and the free card deal; and its data tables.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        /// <summary>
        /// Opens the shop tab after the launch and waits half a second; the run strings in this
        /// class begin with it.
        /// </summary>
        const string Open = "wait 2;click ShopButton;wait 0.5;";

        [Fact]
        public void ChestForGemsOpensRevealsAndSaves()
        {
            using (var play = MenuTests.PastTutorial())
            {
                // 300 gems cover one rare chest, and 90 left over means the chest costs 210.
                play.SetSaved(StaticDatagame.Gem, 300);
                play.SetSaved(StaticDatagame.CurrentLevel + "0", 1);
                // Five reward clicks go through the chest's reveals, which the counts below check
                // as three cards and one coin reward.
                string shown = play.Run(Open + "click RareChest;show;click OpenChest;wait 1;click ChestReward;wait 1;click ChestReward;wait 1;click ChestReward;wait 1;click ChestReward;wait 2;show;click ChestReward;wait 1");
                Assert.Contains("Buy Chest Rare Success!", shown);
                Assert.Equal(90, play.Saved(StaticDatagame.Gem));
                Assert.Equal(3, Regex.Matches(shown, "ChestCardShown").Count);
                Assert.Contains("ChestCoinShown", shown);
                Assert.True(play.Saved(StaticDatagame.Coin) > 500);
                // Under these saves card 1 is among the drawn cards, and drawing it gives it a
                // count and a level.
                Assert.True(play.Saved(StaticDatagame.Enemycard + "1") > 0 && play.Saved(StaticDatagame.EnemyLevel + "1") > 0);
                Assert.True(File.Exists(Path.Combine(play.DataPath, "infdefBundle.lu")));
            }
        }

        [Fact]
        public void ChestsDrawnInOneLaunchRaiseTheStateOfACardDrawnAgain()
        {
            using (var play = MenuTests.PastTutorial())
            {
                // Every card found: each card a rare chest draws goes through the chest's rates. Six
                // chests draw at least 18 cards of the 17 common, rare and epic ones.
                for (int i = 1; i <= 19; i++) play.SetSaved(StaticDatagame.EnemyLevel + i, 1);
                // 1260 gems buy exactly six rare chests at 210 each, so 0 left proves that all six
                // were bought.
                play.SetSaved(StaticDatagame.Gem, 1260);
                // All six chests are bought in one run, so every draw counts toward the same
                // launch's state.
                play.Run(Open + string.Concat(Enumerable.Repeat("click RareChest;click OpenChest;wait 0.5;", 6)));
                Assert.Equal(0, play.Saved(StaticDatagame.Gem));
                Assert.Contains(Enumerable.Range(1, 19), i => play.Saved(StaticDatagame.StateCardInChest + i) >= 2);
            }
        }

        [Fact]
        public void ShopTablesReadWithAFinalNewline()
        {
            // A newline is appended to each file's text, so the asserted row counts hold for
            // tables that end with a newline.
            string Text(string file) => File.ReadAllText(Path.Combine(Resources.Root, file + ".csv")) + "\n";
            Assert.Equal(6, CSVReaderChestInShopData.Read(new TextAsset(Text("ChestData/ChestShop/ChestShop"))).Count);
            Assert.Equal(6, CSVReaderCoinGemInChestShopData.Read(new TextAsset(Text("ChestData/ChestShop/CoinAndGemChest/CoinAndGemShop"))).Count);
            Assert.Equal(7, CSVReaderEnemyInChestShopData.Read(new TextAsset(Text("ChestData/ChestShop/RateCardInChestShop/1"))).Count);
            Assert.Equal(10, CSVReaderSkillInfoData.Read(new TextAsset(Text("Language/Skill"))).Count);
        }

        [Fact]
        public void CoinPackTakesGemsOrFailsWithoutThem()
        {
            using (var play = MenuTests.PastTutorial())
            {
                // 59 gems are one short of CoinPack1's price of 60, so the buy fails and the coins
                // stay at 500.
                play.SetSaved(StaticDatagame.Gem, 59);
                Assert.Contains("Insufficient funds", play.Run(Open + "click CoinPack1;show"));
                Assert.Equal(500, play.Saved(StaticDatagame.Coin));
                play.SetSaved(StaticDatagame.Gem, 60);
                // At 60 gems the pack adds 1000 coins, taking 500 to 1500, and it takes every gem.
                string shown = play.Run(Open + "click CoinPack1;wait 2;show");
                Assert.Contains("Buy 1000 Coins Success!", shown);
                Assert.Contains("Coins \"1500\"", shown);
                Assert.Equal(1500, play.Saved(StaticDatagame.Coin));
                Assert.Equal(0, play.Saved(StaticDatagame.Gem));
            }
        }

        [Fact]
        public void GemPacksAreNotPaid()
        {
            using (var play = MenuTests.PastTutorial())
            {
                // Billing logs each pack as unpaid, the message box reports the failure, and the
                // 50 seeded gems stay.
                string shown = play.Run(Open + "click GemPack1;show;click MonthlyPack;show");
                Assert.Contains("Billing: not rebuilt here; gem_pack_1 is not paid for", shown);
                Assert.Contains("Billing: not rebuilt here; monthly_pack is not paid for", shown);
                Assert.Contains("MessageText \"Purchase failed: billing is not available\"", shown);
                Assert.Equal(50, play.Saved(StaticDatagame.Gem));
                Assert.DoesNotContain("ShopBuyChest", shown);
            }
        }

        [Fact]
        public void CardOfferGivesTheCardAndRaisesItsPrice()
        {
            using (var play = MenuTests.PastTutorial())
            {
                // The offers are drawn at launch; the last (dearest) one always holds a card.
                string shown = play.Run(Open + "show;click CardOffer3;show");
                // Each match is one show's CardOffer3 with its price and card id; match 0 is from
                // before the buy and match 1 from after it.
                var prices = Regex.Matches(shown, "CardOffer3 \\[button\\]\\n +Price \"(\\d+)\"\\n.*\\n +Icon \\[image enemy(\\d+)\\]");
                int price = int.Parse(prices[0].Groups[1].Value), id = int.Parse(prices[0].Groups[2].Value);
                Assert.True(int.Parse(prices[1].Groups[1].Value) > price);
                // For a single purchase, the coins drop by the first price and the card's shop
                // state becomes 1.
                Assert.Equal(500 - price, play.Saved(StaticDatagame.Coin));
                Assert.Equal(1, play.Saved(StaticDatagame.StateCardInShop + id));
                Assert.True(play.Saved(StaticDatagame.Enemycard + id) > 0);
            }
        }

        [Fact]
        public void OffersHoldAtMostOneCommonCard()
        {
            using (var play = MenuTests.PastTutorial())
            {
                // The player's level range is 2 (MaxLevelMap 11) while CurrentLevel is 1; each launch
                // on a lower saved range draws the offers again.
                for (int launch = 0; launch < 3; launch++)
                {
                    play.SetSaved(StaticDatagame.CurrentRangeLevel, 1);
                    play.Run("wait 1");
                    // The three offer slots are keys 0 to 2, and on each launch at most one of
                    // them may be typed common.
                    Assert.True(Enumerable.Range(0, 3).Count(i => play.SavedText(StaticDatagame.TypeCardInShop + i) == "common") <= 1);
                }
            }
        }

        [Fact]
        public void OfferSoldOutAfterARelaunchKeepsTheOtherOffers()
        {
            using (var play = MenuTests.PastTutorial())
            {
                // Saved in the order of their prices then; card 1's price has since risen to 160,
                // above card 3's 100, so this launch shows card 1 second.
                int[] ids = { 1, 3, 5 };
                string[] types = { "common", "rare", "epic" };
                // Slot i gets card ids[i] of type types[i], so card 1 is the common offer, card 3
                // the rare one and card 5 the epic one.
                for (int i = 0; i < 3; i++)
                {
                    play.SetSaved(StaticDatagame.IdCardAvaiableInShop + i, ids[i]);
                    play.SetSaved(StaticDatagame.TypeCardInShop + i, types[i]);
                }
                // Card 1's saved shop state of 3 goes with its risen price.
                play.SetSaved(StaticDatagame.StateCardInShop + 1, 3);
                // Two clicks on the second offer spend 360 of the 500 coins, leaving 140.
                play.Run(Open + "click CardOffer2;click CardOffer2");
                Assert.Equal(140, play.Saved(StaticDatagame.Coin));

                // Only the text between the CardOffers and FreeDeal headings is checked, so card
                // ids elsewhere in the shop cannot match.
                string offers = play.Run(Open + "show").Split("CardOffers")[1].Split("FreeDeal")[0];
                Assert.Contains("Icon [image enemy3]", offers);
                Assert.Contains("Icon [image enemy5]", offers);
                // On the next launch card 1 is sold out, while cards 3 and 5 are still offered.
                Assert.DoesNotContain("Icon [image enemy1]", offers);
            }
        }

        [Fact]
        public void FreeCardClaimStartsTheCooldownThatLastsAcrossLaunches()
        {
            using (var play = MenuTests.PastTutorial())
            {
                string shown = play.Run(Open + "show;click FreeDealClaim;wait 1;show;click FreeDealClaim");
                // The id of the free deal's card, read from its icon in the shows.
                int id = int.Parse(Regex.Match(shown, "FreeDealCard .*\\n +Icon \\[image enemy(\\d+)\\]").Groups[1].Value);
                // Read after the one claim that went through, as the base for the claim at the
                // end.
                int cards = play.Saved(StaticDatagame.Enemycard + id);
                Assert.Contains("Count \"2\"", shown.Split("[Menu]")[1]);
                // After the claim the button is off and shows NOT READY with a cooldown starting
                // 03:5, and Count drops from 2 to 1.
                Assert.Matches("FreeDealClaim \\[button, off\\]\\n.*NOT READY\"\\n +Cooldown \"03:5", shown.Split("[Menu]")[2]);
                Assert.Contains("Count \"1\"", shown.Split("[Menu]")[2]);
                // The second click finds no active button, so it claims nothing.
                Assert.Contains("no active button named FreeDealClaim", shown);

                shown = play.Run(Open + "show");
                // The relaunch schedules notification 10 for the free card, keeps the cooldown
                // running and offers the same card.
                Assert.Contains("Notifications: not rebuilt here; #10 \"Free card\"", shown);
                Assert.Matches("Cooldown \"03:5", shown);
                Assert.Contains("Icon [image enemy" + id + "]", shown);

                // A new value under the saved _date key lets the next launch's claim go through,
                // adding one card.
                play.SetSaved("_date", 20200101);
                play.Run(Open + "click FreeDealClaim");
                Assert.Equal(cards + 1, play.Saved(StaticDatagame.Enemycard + id));
            }
        }
    }
}
