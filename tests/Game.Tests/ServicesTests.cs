// The services around the stand-ins that are not rebuilt: Play Games sign-in and Facebook login
// (refused), the saved game's bundle and its restore, the rate data file, analytics.
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Game.Tests
{
    public class ServicesTests
    {
        [Fact]
        public void PlayGamesSignInAndFacebookLoginAreRefused()
        {
            using (var play = MenuTests.PastTutorial())
            {
                // Both refusals are logged, and the login button stays without the signed-in mark.
                string shown = play.Run("wait 2;click SettingButton;click FacebookLogin;show");
                Assert.Contains("PlayGamesPlatform: not rebuilt here; sign-in fails", shown);
                Assert.Contains("Facebook: not rebuilt here; login fails", shown);
                Assert.Contains("FacebookLogin [button]", shown);
                Assert.DoesNotContain("FB_On", shown);
            }
        }

        [Fact]
        public void AnUpgradeSavesTheBundleAndItsRestoreWritesThePlayerBack()
        {
            using (var play = MenuTests.PastTutorial())
            {
                play.SetSaved(StaticDatagame.Enemycard + "7", 2);
                // Card 1 is not found for this player, so Collection1 holds card 7, which is the
                // card the analytics line names.
                Assert.Contains("Analytics (not rebuilt here): UpgradeCard upgradecard=7", play.Run("wait 2;click UpgradeButton;click Collection1;wait 1;click UpgradeCard;wait 1"));
                // With PlayerPrefs gone, whatever comes back can only come from the bundle that
                // the upgrade wrote.
                File.Delete(Path.Combine(play.DataPath, "PlayerPrefs.txt"));

                // The game itself, in this process, reinstalled over its bundle: a sign-in answered in Loading writes it back.
                Environment.SetEnvironmentVariable("GAME_DATA_PATH", play.DataPath);
                var bundle = SaveLoadBinaryController.Load();
                // The bundle holds the 500 coins less the upgrade's 20.
                Assert.Equal(480, bundle.coinUser);
                Assert.Equal(50, bundle.gemUser);
                Assert.Equal(1, bundle.userLevel);
                Assert.Equal(2, bundle.cardCollection[7].EnemyLevel);
                Example.Host.Boot();
                UnityEngine.Engine.Run(2);
                // The private sign-in callback is invoked with success, as an answered sign-in
                // would be, and it writes the bundle's values into PlayerPrefs.
                typeof(Minevik.social.LeaderboardManager).GetMethod("OnConnectionResponse", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
                // Read back in this process, the coins and the card level come from the bundle.
                Assert.Equal(480, UnityEngine.PlayerPrefs.GetInt(StaticDatagame.Coin));
                Assert.Equal(2, UnityEngine.PlayerPrefs.GetInt(StaticDatagame.EnemyLevel + "7"));
            }
        }

        [Fact]
        public void RateDataSavesLoadsAndGivesNullForABrokenOrMissingFile()
        {
            using (var play = new Play())
            {
                Environment.SetEnvironmentVariable("GAME_DATA_PATH", play.DataPath);
                // There is no rate file yet, so Load gives null.
                Assert.Null(SaveLoadManager.Load());
                // The eight values round-trip through the file, and the asserts check four of
                // them.
                SaveLoadManager.Save(1.5, 3, 2, 4.5, 1, 0, 7.25, "1.0");
                var data = SaveLoadManager.Load();
                Assert.Equal(1.5, data.firstLaunchDate);
                Assert.Equal(3, data.launchTimes);
                Assert.Equal(7.25, data.userRateDate);
                Assert.Equal("1.0", data.rateVersion);
                // Unparseable contents also give null rather than an exception.
                File.WriteAllText(Path.Combine(play.DataPath, "rateinfo.lu"), "{broken");
                Assert.Null(SaveLoadManager.Load());
            }
        }
    }
}
