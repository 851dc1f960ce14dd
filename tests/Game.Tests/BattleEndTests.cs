// The battle's end through the Gameplay scene as the host builds it: the win's chest and level-up,
// the defeat's replay and way back to the menu.
using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class BattleEndTests
    {
        // Plays the hand until the enemy tower falls, then presses the banner, the chest and the win four times.
        static readonly int[] Hand = { 860, 1460, 460, 1260, 660 };
        /// <summary>
        /// Each of the 100 rounds sends down and up with one Hand value and 120, then waits 2; i %
        /// 5 cycles through the hand, so round 7 uses Hand[2], which is 460.
        /// </summary>
        static readonly string Win = Play.Enter + string.Join(";", Enumerable.Range(0, 100).Select(i => $"down {Hand[i % 5]} 120;up {Hand[i % 5]} 120;wait 2"))
            + ";wait 1;click ImageWin;wait 1;click Chest;wait 1;click Win;wait 1;click Win;wait 1;click Win;wait 2;show";

        /// <summary>
        /// Totals the saved counts under Enemycard plus each id from 1 to MaxEnemyCount - 1:
        /// Range(1, n - 1) yields n - 1 ids starting at 1, so with n = 5 it sums ids 1 to 4.
        /// </summary>
        static int Cards(Play play) => Enumerable.Range(1, StaticDatagame.MaxEnemyCount - 1).Sum(id => play.Saved(StaticDatagame.Enemycard + id));

        [Fact]
        public void TheWinsChestPaysOutAndTheNextLevelOpens()
        {
            using (var play = MenuTests.PastTutorial())
            {
                // Taken before the win so that the range check below measures only the cards this
                // win adds.
                int cards = Cards(play);
                string won = play.Run(Win + ";click BtnX2Coins;wait 1;click BtnNextMenu;wait 1");
                // Splitting on the event name gives one more piece than there are matches, and
                // Skip(1) leaves one piece per match, so Single passes only when win_1_10 is
                // logged exactly once.
                Assert.Single(won.Split("win_1_10").Skip(1));
                Assert.Contains("CardShow(Clone)", won);
                Assert.Contains("Amount \"+ 25\"", won);
                Assert.Contains("Ads: ", won);
                Assert.EndsWith("[scene] Menu", won.Trim());
                Assert.InRange(Cards(play) - cards, 2, 3);
                Assert.Equal(550, play.Saved("coins"));
                Assert.Equal(12, play.Saved(StaticDatagame.UserCurrentExp));
                Assert.Equal(1, play.Saved(StaticDatagame.CurrentLevel + "0"));
                Assert.Equal(2, play.Saved(StaticDatagame.CurrentLevel));
                Assert.True(File.Exists(Path.Combine(play.DataPath, "infdefBundle.lu")));
                // Runs again on the same play, so this show reflects the values the win saved.
                string again = play.Run("wait 2;show");
                Assert.Contains("Coins \"550\"", again);
                Assert.Contains("Exp \"12 / 40\"", again);
            }
        }

        [Fact]
        public void AWinPastTheUserLevelsExpShowsTheLevelUpOnce()
        {
            using (var play = MenuTests.PastTutorial())
            {
                // Raises the saved exp before the battle so the win's exp goes past the user
                // level's need.
                play.SetSaved(StaticDatagame.UserCurrentExp, 35);
                string shown = play.Run(Win + ";wait 1;show;click LevelUp;wait 1");
                // The same match count as in the first test: level_up for level 2 must be logged
                // exactly once.
                Assert.Single(shown.Split("level_up level=2").Skip(1));
                Assert.Contains("HP \"HP +100\"", shown);
                Assert.Contains("GEM \"+10\"", shown);
                Assert.EndsWith("[scene] Menu", shown.Trim());
                Assert.Equal(60, play.Saved("gems"));
                Assert.Equal(2, play.Saved(StaticDatagame.UserLevel));
                // The saved exp drops to 7 with user level 2, rather than growing from 35.
                Assert.Equal(7, play.Saved(StaticDatagame.UserCurrentExp));
            }
        }

        [Fact]
        public void ReplayAfterADefeatPlaysTheLevelAgainAndUpgradeSavesNothing()
        {
            using (var play = MenuTests.PastTutorial())
            {
                // A snapshot of the prefs file taken before any play, compared as text at the end.
                string saved = File.ReadAllText(Path.Combine(play.DataPath, "PlayerPrefs.txt"));
                var shows = play.Run(Play.Enter + "down 460 120;up 460 120;wait 240;click Replay;wait 3;down 460 120;up 460 120;wait 1;show;wait 240;click Upgrade;wait 1;show")
                    .Split("[scene] ");
                // Six pieces mean five scene lines were printed; pieces 3, 4 and 5 hold the first
                // battle, the replayed battle and the menu.
                Assert.Equal(6, shows.Length);
                Assert.Single(shows[3].Split("lose_1_10").Skip(1));
                // The replay starts afresh, with Health 1000 and NumberEnergy 6 shown and enemy14
                // spawned again.
                Assert.Contains("Health \"1000\"", shows[4]);
                Assert.Contains("NumberEnergy \"6\"", shows[4]);
                Assert.Contains("enemy14(Clone)", shows[4]);
                // The second defeat's event lands in the same piece, after the show.
                Assert.Contains("lose_1_10", shows[4]);
                Assert.StartsWith("Menu", shows[5]);
                Assert.Contains("Deck1Card1", shows[5]);
                // Equal text shows that neither defeat, the replay nor Upgrade wrote any saved
                // value.
                Assert.Equal(saved, File.ReadAllText(Path.Combine(play.DataPath, "PlayerPrefs.txt")));
            }
        }
    }
}
