// The scenes, built in code as the scene files would hold them: objects, components, inspector
// values and button wiring. SceneManager asks for them by name.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    public static partial class Scenes
    {
        public static void Register()
        {
            SceneManager.AddSceneBuilder("Loading", Loading);
            SceneManager.AddSceneBuilder("Menu", Menu);
            SceneManager.AddSceneBuilder("MenuTutorial", MenuTutorial);
            SceneManager.AddSceneBuilder("GameplayTutorial", GameplayTutorial);
            RegisterGameplay();
        }

        /// <summary>The first scene: makes the game manager and the GUIs, then LoadingController
        /// seeds or restores the saved game and shows the intro on a first launch.</summary>
        static void Loading()
        {
            Build.MainCamera(new Vector3(0, 0, -10));
            var creator = Build.Object("CreatGameOBject").AddComponent<CreatGameOBject>();
            creator.Gamemanager = Prefabs.Gamemanager;
            creator.GuiMenuController = Prefabs.GuiMenuController;
            // Nobody logged in: the picture and name that the profile shows a guest (ViewUserButton's "Hero").
            var fb = Build.Object("FBManager").AddComponent<FeatureFB.FBManager>();
            fb.profiles = fb.defaultProfiles = Sprite.Create("profile");
            fb.userName = "Hero";
            var ids = ScriptableObject.CreateInstance<Minevik.social.LEADERBOARDIDS>();
            ids.AddAndroidID();
            var leaderboard = Build.Object("LeaderboardInit");
            leaderboard.AddComponent<DontDestroyOnLoad>();
            leaderboard.AddComponent<Minevik.social.LeaderboardInit>().leaderboardIds = ids;
            Build.Object("FirstSceneController").AddComponent<FirstSceneController>().GuiController = Prefabs.GuiController;

            var canvas = Build.UI("Canvas");
            canvas.AddComponent<Canvas>();
            var screen = Build.Picture("Loading", canvas, "loading");
            var loading = screen.gameObject.AddComponent<LoadingController>();
            loading.loader = Build.Object("SceneLoader").AddComponent<bl_SceneLoader>();
            var intro = Build.Button("Intro", screen.gameObject, loading.DoToMenu);
            Build.Picture("IntroImage", intro.gameObject, "intro");
            intro.gameObject.SetActive(false);
            loading.Intro = intro.gameObject;
        }
    }
}
