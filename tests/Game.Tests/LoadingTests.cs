// The launch: the Loading scene joins Gamemanager (data loaded from the data files) and
// LoadingController (the saved game seeded or restored), then goes on to the scene the tutorial
// asks for.
using Xunit;

namespace Game.Tests
{
    public class LoadingTests
    {
        [Fact]
        public void FirstLaunchSeedsAndShowsIntroThenSecondRestores()
        {
            using (var play = new Play())
            {
                // The first launch shows the intro button, and clicking it loads GameplayTutorial;
                // seeding saves 500 coins and card 14 in deck slot 01.
                string first = play.Run("wait 2;show;click Intro;wait 1");
                Assert.DoesNotContain("Exception", first);
                Assert.Contains("Intro [button]", first);
                Assert.Contains("[scene] GameplayTutorial", first);
                Assert.Equal(500, play.Saved(StaticDatagame.Coin));
                Assert.Equal(14, play.Saved(StaticDatagame.BattleDeck + "01"));

                // A value changed between runs survives the second launch, so that launch restores
                // the save instead of seeding it again, and it shows no intro.
                play.SetSaved(StaticDatagame.Coin, 777);
                string second = play.Run("wait 2;show");
                Assert.DoesNotContain("Intro", second);
                Assert.Contains("[scene] GameplayTutorial", second);
                Assert.Equal(777, play.Saved(StaticDatagame.Coin));
                Assert.Equal(14, play.Saved(StaticDatagame.BattleDeck + "01"));
            }
        }

        [Fact]
        public void LaunchGoesToTheSceneOfTheSavedTutorialStep()
        {
            using (var play = new Play())
            {
                // This first run writes PlayerPrefs.txt, which SetSaved needs because it only
                // rewrites keys that are already there.
                play.Run("wait 1");
                play.SetSaved("TutorialsStep", "Card");
                Assert.Contains("[scene] MenuTutorial", play.Run("wait 1"));
                play.SetSaved("TutorialsStep", "Battle3");
                Assert.Contains("[scene] GameplayTutorial", play.Run("wait 1"));
                play.SetSaved(StaticDatagame.Tutorials, "DONE");
                // Trimming carriage returns lets the newline make the match exact, so MenuTutorial
                // does not satisfy it.
                Assert.Contains("[scene] Menu\n", play.Run("wait 1").Replace("\r", ""));
            }
        }
    }
}
