// The tutorial: a new player from the intro through the tutorial battles and the menu steps to the
// Menu, each step saved when reached so a relaunch resumes there.
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests
    {
        // Plays the hand until the enemy tower falls, opens the chest and goes on.
        static readonly string Win = string.Join(";", Enumerable.Range(0, 60).Select(i => $"down {460 + 200 * (i % 3)} 120;up {460 + 200 * (i % 3)} 120;wait 2"))
            + ";wait 1;click ImageWin;wait 1;click Chest;wait 1;click Win;wait 1;click Win;wait 1;click Win;wait 2;click BtnNextMenu;wait 2;";

        // Drags the first card of the collection to a point of the Cards tab (y 840: the deck's first slot).
        static string Drag(int y) => $"down 510 390;move 910 390;move 1110 {y};up 1110 {y};wait 1;";

        [Fact]
        public void ANewPlayerPlaysTheTutorialToTheMenu()
        {
            using (var play = new Play())
            {
                // The first battle against the boss, then the story and each of the first three cards obligatory in
                // turn, introduced once played; then the Cards tab and a drop away from the deck.
                var scenes = play.Run("wait 2;click Intro;wait 1;show;" + Win + "wait 1;show;click HightLightIntro;click HightLightIntro;wait 1.5;show;"
                    + string.Concat(new[] { 460, 660, 860 }.Select(x => $"down {x} 120;up {x} 120;wait 1.5;click IntroCardOk;wait 3;"))
                    + "click HightLightIntro;show;" + Win + "click UpgradeButton;" + Drag(540)).Split("[scene] ");
                Assert.Contains("Boss(Clone)", scenes[2]);
                Assert.Contains("win_1_10 level_0=1", scenes[2]);
                Assert.Contains("Text \"IntroPlayer1\"", scenes[3]);
                Assert.Matches("Card0\\n(.*\\n){4}.*Obligatory(.*\\n)+.*Card1\\n(.*\\n){4}.*BlackIcon", scenes[3]);
                Assert.Contains("enemy1(Clone)", scenes[3]);
                Assert.Contains("win_1_10 level_1=1", scenes[3]);
                Assert.StartsWith("MenuTutorial", scenes[4]);
                Assert.Equal("Card2", play.SavedText("TutorialsStep"));

                // The deck's new card, then the shop, a level of the map, Fight; a launch resumes the battle: the spell card 3
                // once unit 8 is in the box, cast outside the locked area (nothing), then in it.
                string battle2 = play.Run("wait 2;click UpgradeButton;" + Drag(840) + "click ShopButton;click MapButton;click Level1;click FightButton;wait 1")
                    + play.Run("wait 12;show;down 1060 120;up 1060 120;down 500 650;up 500 650;down 1260 650;up 1260 650;wait 1;show;" + Win);
                var shows = battle2.Split("[GameplayTutorial]");
                Assert.Contains("BackScene", shows[1]);
                Assert.Matches("Card0\\n(.*\\n){4}.*BlackIcon", shows[1]);
                Assert.Contains("enemy8(Clone)", shows[1]);
                Assert.DoesNotContain("enemy8(Clone)", shows[2]);
                Assert.Contains("win_1_10 level_1=1", battle2);
                Assert.Equal(1, play.Saved(StaticDatagame.BattleDeck + "01"));
                Assert.Equal("Battle3", play.SavedText("TutorialsStep"));

                Assert.EndsWith("[scene] Menu", play.Run("wait 2;" + Win).Trim());
                Assert.Equal("DONE", play.SavedText(StaticDatagame.Tutorials));
                Assert.Equal(3, play.Saved(StaticDatagame.CurrentLevel));
                Assert.Contains("[scene] Menu\n", play.Run("wait 2").Replace("\r", ""));
            }
        }

        [Fact]
        public void ALaunchResumesTheFirstBattleAndReplayPlaysItAgain()
        {
            using (var play = new Play())
            {
                play.Run("wait 1");
                var shows = play.Run("wait 242;click Replay;wait 2;show").Split("[scene] ");
                Assert.Equal(4, shows.Length);
                Assert.Contains("lose_1_10", shows[2]);
                Assert.StartsWith("GameplayTutorial", shows[3]);
                Assert.Contains("Boss(Clone)", shows[3]);
                Assert.DoesNotContain("Exception", shows[3]);
                Assert.Equal("Battle", play.SavedText("TutorialsStep"));
            }
        }
    }
}
