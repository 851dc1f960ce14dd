/*
 * Drives the level-up panel. Enabling the panel replaces the current sound with the level-up clip.
 * SetUpView shows the HP and gem gains and credits the gems. CloseView saves locally and to the
 * cloud, then returns to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpController : MonoBehaviour {
    public GameObject Spin;
    public GameObject PanelLevelUp;
    public Text HP;
    public Text GEM;
    public Image CharacterImg;
    public Image LevelUpImg;
    public AudioClip clipLevelUp;
    private void OnEnable()
    {
        Singleton<SoundManager>.Instance.StopSound();
        if (clipLevelUp != null)
        {
            Singleton<SoundManager>.Instance.PlaySound(clipLevelUp, transform.position, false);
        }
    }
    public void SetUpView(int hpIncrease, int gemIncrease) {
        HP.text = string.Empty + "HP +" + hpIncrease;
        GEM.text = string.Empty + "+" + gemIncrease;
        // The gems are credited when the gains are displayed, so each SetUpView call adds the
        // amount again.
        SIS.DBManager.IncreaseFunds(StaticDatagame.Gem, gemIncrease, false);
    }

    public void CloseView() {
        if (Singleton<GuiLevelController>.Instance.ViewLevelUpController != null)
        {
            Singleton<GuiLevelController>.Instance.ViewLevelUpController.gameObject.SetActive(false);
        }
        // Runs before SaveToCloud, so the bundle it builds is in place when the cloud save starts.
        Singleton<Gamemanager>.Instance.InitDataBundleToSave();
        GPG_CloudSaveSystem.Instance.SaveToCloud();
        Singleton<GuiLevelController>.Instance.BackMenu(1);
    }

    public void SetClose()
    {
        // Wires CloseView to the Button on this same object, so the object must carry a Button.
        var nextMenuButton = GetComponent<Button>();
        nextMenuButton.onClick.AddListener(() =>
        {
            CloseView();
        });
    }
}
