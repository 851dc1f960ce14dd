// The Menu scene as the host builds it, for a player past the tutorial: the tabs and the top bar,
// the world map and the level select into a battle, the settings and the profile.
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        /// <summary>A new player's first launch, then the tutorial marked done: the next launch opens Menu.</summary>
        public static Play PastTutorial()
        {
            var play = new Play();
            // The first launch seeds the save; without it SetSaved would find no file or key to
            // rewrite, and the DONE value is read on the next launch.
            play.Run("wait 1");
            play.SetSaved(StaticDatagame.Tutorials, "DONE");
            return play;
        }

        [Fact]
        public void TabsSwitchPanelsAndTopBarShowsSavedFunds()
        {
            using (var play = PastTutorial())
            {
                // Splitting on the scene header gives, in order, the map, the shop, the map again,
                // and the shop reached from AddGem.
                var shows = play.Run("wait 2;show;click ShopButton;show;click AreaButton;click MapButton;show;click AddGem;show").Split("[Menu]");
                Assert.Contains("Coins \"500\"", shows[1]);
                Assert.Contains("Gems \"50\"", shows[1]);
                // A new player has 0 of 40 experience at user level 1.
                Assert.Contains("Exp \"0 / 40\"", shows[1]);
                Assert.Contains("Level1 [button]", shows[1]);
                Assert.Contains("ShopBG", shows[2]);
                Assert.DoesNotContain("Level1 [button]", shows[2]);
                // On the shop tab AreaButton is drawn off, so clicking it only logs that no active
                // button has that name, and the shop stays until MapButton is clicked.
                Assert.Contains("AreaButton [image areabutton] [button, off]", shows[2]);
                Assert.Contains("no active button named AreaButton", shows[2]);
                Assert.Contains("Level1 [button]", shows[3]);
                Assert.DoesNotContain("ShopBG", shows[3]);
                Assert.Contains("ShopBG", shows[4]);
            }
        }

        [Fact]
        public void MapRegionsAndLevelSelectLeadToTheBattle()
        {
            using (var play = PastTutorial())
            {
                // With this key saved, NextRegion opens region 1, whose map shows Level11 instead
                // of Level1, and the region is saved.
                play.SetSaved(StaticDatagame.CurrentLevel + "9", 1);
                var shows = play.Run("wait 2;click NextRegion;show").Split("[Menu]");
                Assert.Contains("Level11 [button]", shows[1]);
                Assert.DoesNotContain("Level1 [button]", shows[1]);
                Assert.Equal(1, play.Saved(StaticDatagame.CurrentRegion));

                // After BackRegion, clicking Level12 opens no preparation panel; Level1 opens it
                // with deck 1 and the level's enemies, PrepareX closes it, and Fight loads
                // Gameplay.
                shows = play.Run("wait 2;click BackRegion;click Level12;show;click Level1;show;click PrepareX;show;click Level1;click FightButton;wait 1").Split("[Menu]");
                Assert.Equal(0, play.Saved(StaticDatagame.CurrentRegion));
                Assert.DoesNotContain("Preparation", shows[1]);
                Assert.Matches("Deck1Card1 .*\\n.*enemy14(.*\\n)+.*Deck1Card6 .*\\n.*enemy13", shows[2]);
                Assert.Matches("EnemiesCard1 .*\\n.*enemy8", shows[2]);
                Assert.DoesNotContain("Preparation", shows[3]);
                Assert.Contains("Level1 [button]", shows[3]);
                // The scene line is logged after the third show, so it lands in shows[3].
                Assert.Contains("[scene] Gameplay", shows[3]);
            }
        }

        [Fact]
        public void SettingsHideTheLogoutsOfServicesNotSignedIn()
        {
            using (var play = PastTutorial())
            {
                string shown = play.Run("wait 2;click SettingButton;show");
                // With no service signed in, the settings show the music button but no logout.
                Assert.Contains("MusicButton [button]", shown);
                Assert.DoesNotContain("LogoutFacebook", shown);
            }
        }

        [Fact]
        public void ProfileShowsThePlayerAndClosingBringsBackTheMap()
        {
            using (var play = PastTutorial())
            {
                string shown = play.Run("wait 2;click ViewUserButton;show;click ProfileClose;show;click ViewUserButton;click ProfileLogin");
                var shows = shown.Split("[Menu]");
                // The profile counts the 6 seeded deck cards as found and hides the map.
                Assert.Contains("Name \"Hero\"", shows[1]);
                Assert.Contains("UserLevel \"1\"", shows[1]);
                Assert.Contains("UserCoins \"500\"", shows[1]);
                Assert.Contains("UserGems \"50\"", shows[1]);
                Assert.Contains("CardsFound \"6\"", shows[1]);
                Assert.DoesNotContain("Level1 [button]", shows[1]);
                Assert.Contains("ProfileLogin [button]", shows[1]);
                Assert.DoesNotContain("ProfileLogout", shows[1]);
                // Splitting on the text leaves one piece for each occurrence after the first, so
                // the whole run logs it exactly once.
                Assert.Single(shown.Split("login fails").Skip(1));
                // Closing the profile removes it and brings the Level1 button back.
                Assert.DoesNotContain("Profile", shows[2]);
                Assert.Contains("Level1 [button]", shows[2]);
            }
        }
    }
}
