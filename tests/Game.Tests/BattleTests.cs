// The battle, through the Gameplay scene as the host builds it, for a player past the tutorial.
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class BattleTests
    {
        [Fact]
        public void PlayingACardSpawnsItsUnitAndSpendsItsCost()
        {
            using (var play = MenuTests.PastTutorial())
            {
                string shown = play.Run(Play.Enter + "show;down 460 120;up 460 120;show;wait 2;show;wait 2;show").Replace("\r", "");
                var shows = shown.Split("[Gameplay]");
                Assert.DoesNotContain("Exception", shown);
                Assert.Contains("Health \"1000\"", shows[1]);
                Assert.Contains("NumberEnergy \"8\"", shows[1]);
                Assert.Contains("Cost \"4\"", shows[1]);
                Assert.Contains("NumberEnergy \"4\"", shows[2]);
                Assert.Contains("enemy14(Clone)", shows[2]);
                // Card 14 reloads for 3 s: still locked 2 s after it was played, with the energy for it.
                Assert.Contains("NumberEnergy \"6\"", shows[3]);
                Assert.Matches("Card0(\n.*){4}\n *BlackIcon", shows[3]);
                Assert.Contains("NumberEnergy \"8\"", shows[4]);
                Assert.DoesNotMatch("Card0(\n.*){4}\n *BlackIcon", shows[4]);
            }
        }

        [Fact]
        public void ACardThatCostsMoreThanTheEnergyDoesNothing()
        {
            using (var play = MenuTests.PastTutorial())
            {
                string shown = play.Run(Play.Enter + "down 460 120;up 460 120;down 1060 120;up 1060 120;down 960 650;up 960 650;show");
                Assert.Contains("NumberEnergy \"4\"", shown);
                Assert.Matches("Card3(\n.*){4}\n *BlackIcon \\[image enemyblack\\]", shown.Replace("\r", ""));
            }
        }

        [Fact]
        public void MeleeUnitsHitOnEveryAttack()
        {
            using (var play = MenuTests.PastTutorial())
            {
                var shows = play.Run(Play.Enter + "down 1260 120;up 1260 120;wait 13.25;show;wait 1.25;show").Split("[Gameplay]");
                Assert.Contains("healthbar fill 0.86]", shows[1]);
                Assert.Contains("healthbar fill 0.71]", shows[2]);
            }
        }

        [Fact]
        public void CardsAtTheirSkillLevelsUseTheirSkills()
        {
            using (var play = MenuTests.PastTutorial())
            {
                play.SetSaved("EnemyLevel13", 4);
                string shown = play.Run(Play.Enter + "down 1460 120;up 1460 120;wait 16;show").Replace("\r", "");
                Assert.Matches("enemy8\\(Clone\\)\n(  .*\n)*  Poison \\[image poison\\]", shown);
                play.SetSaved("EnemyLevel7", 4);
                var where = Enemy8After(play, 660);
                Assert.True(where[1] > where[0] + 0.5f, where[0] + " -> " + where[1]);
                // Slowed by card 2, enemy 8 is still short of where it stops fighting when it would have been there.
                play.SetSaved("BattleDeck01", 2);
                play.SetSaved("EnemyLevel2", 3);
                where = Enemy8After(play, 460);
                Assert.True(where[0] > where[1] + 0.2f, where[0] + " -> " + where[1]);
                // Card 5's lightning hits its nearest target for 105 and the second for half of that.
                play.SetSaved("BattleDeck01", 5);
                play.SetSaved("EnemyLevel5", 6);
                Assert.Contains("Damage(Clone) \"-52\"", play.Run(Play.Enter + "down 460 120;up 460 120;wait 29.5;show"));
            }
        }

        [Fact]
        public void AFreezeRenewedWhileItRunsLastsItsWholeTime()
        {
            using (var play = MenuTests.PastTutorial())
            {
                // Card 5 freezes enemy 8 mid-walk some 15.4 s after it is played, and again 0.4 s later with the
                // effect: 1.5 s from the second freeze, enemy 8 still stands where it was frozen.
                play.SetSaved("BattleDeck01", 5);
                play.SetSaved("EnemyLevel5", 2);
                var where = Xs(play.Run(Play.Enter + "down 460 120;up 460 120;wait 15.7;where enemy8(Clone);wait 1.4;where enemy8(Clone)"), "enemy8");
                Assert.Equal(2, where.Length);
                Assert.Equal(where[0], where[1]);
            }
        }

        [Fact]
        public void SkillsAimAtTheOpponentsNearTheirUnit()
        {
            using (var play = MenuTests.PastTutorial())
            {
                // Card 5 played late meets enemy 8 on its own half while enemy 13 walks near the middle, out of its reach: it freezes enemy 8.
                play.SetSaved("BattleDeck01", 5);
                play.SetSaved("EnemyLevel5", 2);
                Assert.Matches("enemy8\\(Clone\\)\n(  .*\n)*  Frozen \\[image frozen\\]", play.Run(Play.Enter + "wait 15.5;down 460 120;up 460 120;wait 7;show").Replace("\r", ""));
                // On level 26 the enemy's unit 18 fires itself as a rocket at the player's side, not past the player's tower off the field.
                play.SetSaved(StaticDatagame.MaxLevelMap, 26);
                play.SetSaved(StaticDatagame.CurrentRegion, 2);
                var x = Xs(play.Run("wait 2;click Level26;click FightButton;wait 45;down 460 120;up 460 120;down 1260 120;up 1260 120;wait 8"
                    + string.Concat(Enumerable.Repeat(";wait 0.5;where enemy18(Clone)", 16))), "enemy18");
                Assert.True(x.Min() < -27f && x.Min() > -32f, string.Join(" ", x));
            }
        }

        /// <summary>Enemy 8's x 14.5 s and 16 s after the card at screen x cardX is played on level 1.</summary>
        static float[] Enemy8After(Play play, int cardX) =>
            Xs(play.Run(Play.Enter + "down " + cardX + " 120;up " + cardX + " 120;wait 14.5;where enemy8(Clone);wait 1.5;where enemy8(Clone)"), "enemy8");

        /// <summary>The x of each `where` line for the unit's clone in a run's output.</summary>
        static float[] Xs(string output, string unit) =>
            Regex.Matches(output, unit + "\\(Clone\\) at x (\\S+)")
                .Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
    }
}
