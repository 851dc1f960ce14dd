// The battle, through the Gameplay scene as the host builds it, for a player past the tutorial.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class BattleTests
    {
        // As a player enters level 1: the map's level button, then Fight.
        const string Enter = "wait 2;click Level1;click FightButton;wait 0.5";

        static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        [Fact]
        public void PlayingACardSpawnsItsUnitAndSpendsItsCost()
        {
            using (var play = MenuTests.PastTutorial())
            {
                string shown = play.Run(Enter + ";show;down 460 120;up 460 120;show;wait 4;show");
                var shows = shown.Split("[Gameplay]");
                Assert.DoesNotContain("Exception", shown);
                Assert.Contains("Health \"1000\"", shows[1]);
                Assert.Contains("NumberEnergy \"8\"", shows[1]);
                Assert.Contains("Cost \"4\"", shows[1]);
                Assert.Contains("NumberEnergy \"4\"", shows[2]);
                Assert.Contains("enemy14(Clone)", shows[2]);
                Assert.Contains("NumberEnergy \"8\"", shows[3]);
            }
        }

        [Fact]
        public void ACardThatCostsMoreThanTheEnergyDoesNothing()
        {
            using (var play = MenuTests.PastTutorial())
            {
                string shown = play.Run(Enter + ";down 460 120;up 460 120;down 1060 120;up 1060 120;down 960 650;up 960 650;show");
                Assert.Contains("NumberEnergy \"4\"", shown);
                Assert.Matches("Card3(\n.*){4}\n *BlackIcon \\[image enemyblack\\]", shown.Replace("\r", ""));
            }
        }

        [Fact]
        public void MeleeUnitsHitOnEveryAttack()
        {
            using (var play = MenuTests.PastTutorial())
            {
                var shows = play.Run(Enter + ";down 1260 120;up 1260 120;wait 13.25;show;wait 1.25;show").Split("[Gameplay]");
                Assert.Contains("healthbar fill 0.86]", shows[1]);
                Assert.Contains("healthbar fill 0.71]", shows[2]);
            }
        }

        [Fact]
        public void ACardAtItsSkillLevelPoisonsItsTarget()
        {
            using (var play = MenuTests.PastTutorial())
            {
                play.SetSaved("EnemyLevel13", 4);
                string shown = play.Run(Enter + ";down 1460 120;up 1460 120;wait 16;show").Replace("\r", "");
                Assert.Matches("enemy8\\(Clone\\)\n(  .*\n)*  Poison \\[image poison\\]", shown);
            }
        }

        [Fact]
        public void ATowerFallingEndsTheBattleOnce()
        {
            using (var play = MenuTests.PastTutorial())
            {
                string lost = play.Run(Enter + ";wait 240;show");
                Assert.Equal(1, Count(lost, "lose_1_10"));
                Assert.Contains("Defeat [image defeat]", lost);
                Assert.DoesNotContain("win_1_10", lost);

                var cards = new[] { 860, 1460, 460, 1260, 660 };
                string plays = string.Join(";", Enumerable.Range(0, 100).Select(i => $"down {cards[i % 5]} 120;up {cards[i % 5]} 120;wait 2"));
                string won = play.Run(Enter + ";" + plays + ";show");
                Assert.Equal(1, Count(won, "win_1_10"));
                Assert.Contains("ImageWin [image win]", won);
                Assert.DoesNotContain("Defeat [image", won);
            }
        }
    }
}
