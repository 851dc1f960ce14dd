/*
 * One level button on the region map. Start locks it when Level exceeds the highest unlocked level
 * saved in PlayerPrefs, and marks it current when equal. OnEnable gives the current marker the
 * logged-in profile picture or a default. Clicking an unlocked level hides other profile markers
 * and shows this one with a cleared or plain sprite. It also swaps the map menu for the
 * preparation screen, records the level in StaticDatagame and UserData, loads its data and
 * rewards, and sets the game time scale from the first Gameplan entry.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;

public class MapLevel : MonoBehaviour
{
    public GameObject LockObject;
    public GameObject CurrentMap;
    public GameObject ProfileCurrentMap;
    public Text LevelText;
    public Image Profile;
    public Sprite SpriteCurrentMapLevel;
    public Sprite SpriteCurrentMapLevelClear;
    public int Level;
    void Start ()
    {
    // MaxLevelMap
        LockObject.SetActive(PlayerPrefs.GetInt(StaticDatagame.MaxLevelMap) < Level);
        CurrentMap.SetActive(PlayerPrefs.GetInt(StaticDatagame.MaxLevelMap) == Level); 
        LevelText.text = "" + Level;

        this.GetComponent<Button>().onClick.AddListener(() =>
        {
            TaskOnClick();
        });
    }

    private void OnEnable()
    {
        // OnEnable runs before Start on first activation, so this check then sees CurrentMap as
        // set in the scene; Start's update applies from later enables on.
        if (CurrentMap.activeSelf)
        {
            if (FeatureFB.FBManager.Instance.IsLogin())
            {
                Profile.sprite = FeatureFB.FBManager.Instance.profiles;
            }
            else
            {
                Profile.sprite = FeatureFB.FBManager.Instance.defaultProfiles;
            }
        }
        

    }

    public void SetLevel(bool isActive = false)
    {
        // True locks the level; the default false unlocks it.
        LockObject.SetActive(isActive);
    }

    private void TaskOnClick()
    {
        if (LockObject.activeSelf) return;
        GetComponentInParent<LevelController>().DeActiveAllListProfile();
        // StateMaps is zero-based, so Level 5 reads entry 4; a value of 1 picks the cleared
        // sprite.
        if (Singleton<Gamemanager>.Instance.StateMaps[this.Level - 1] == 1)
        {
            CurrentMap.GetComponent<Image>().sprite = SpriteCurrentMapLevelClear;
        }
        else
        {
            CurrentMap.GetComponent<Image>().sprite = SpriteCurrentMapLevel;
        }
        CurrentMap.SetActive(true);
        ProfileCurrentMap.SetActive(true);
        Singleton<GuiMenuController>.Instance.PrepareBG.gameObject.SetActive(true);
        Singleton<GuiMenuController>.Instance.Level.gameObject.SetActive(false);

        // Set before LoadDataLevel below, which is passed this value.
        StaticDatagame.LevelId = Level;
        TutorialController.Instance.Done(TutorialController.StepProgress.Map1);
        Singleton<GuiMenuController>.Instance.ButtonControllerArea.SetActive(false);
        Singleton<GuiMenuController>.Instance.InfomationUserController.gameObject.SetActive(false);
        Singleton<Gamemanager>.Instance.LoadDataLevel(StaticDatagame.LevelId);
        Singleton<Gamemanager>.Instance.LoadCardRewardLevel();
        Singleton<Gamemanager>.Instance.UserData.CurrentLevel = Level;

        Singleton<GuiMenuController>.Instance.PreparationPlaySceneController.gameObject.SetActive(true);
        Singleton<GuiMenuController>.Instance.PreparationPlaySceneController.Setup();
        StaticDatagame.ScaleTime = Singleton<Gamemanager>.Instance.Gameplan[0].TimeScale;
    }

    public void CallTaskOnClick()
    {
        TaskOnClick();
    }

}
