// The services around the stand-ins that are not rebuilt: Play Games sign-in and Facebook login
// (refused), the rate data file.
using System;
using System.IO;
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
                string shown = play.Run("wait 2;click SettingButton;click FacebookLogin;show");
                Assert.Contains("PlayGamesPlatform: not rebuilt here; sign-in fails", shown);
                Assert.Contains("Facebook: not rebuilt here; login fails", shown);
                Assert.Contains("FacebookLogin [button]", shown);
                Assert.DoesNotContain("FB_On", shown);
            }
        }

        [Fact]
        public void RateDataSavesLoadsAndGivesNullForABrokenOrMissingFile()
        {
            using (var play = new Play())
            {
                Environment.SetEnvironmentVariable("GAME_DATA_PATH", play.DataPath);
                Assert.Null(SaveLoadManager.Load());
                SaveLoadManager.Save(1.5, 3, 2, 4.5, 1, 0, 7.25, "1.0");
                var data = SaveLoadManager.Load();
                Assert.Equal(1.5, data.firstLaunchDate);
                Assert.Equal(3, data.launchTimes);
                Assert.Equal(7.25, data.userRateDate);
                Assert.Equal("1.0", data.rateVersion);
                File.WriteAllText(Path.Combine(play.DataPath, "rateinfo.lu"), "{broken");
                Assert.Null(SaveLoadManager.Load());
            }
        }
    }
}
