/*
 * Fills the menu's user header (level, experience bar, stamina, coins and gems) from
 * Gamemanager.UserData, and sends the coin and gem buttons to the shop. Every counter update reads
 * the number currently shown in the Text and passes it with the new value to SlidingNumber, so the
 * change animates from what the player sees. SetData also reloads the coin and gem totals from
 * PlayerPrefs before showing them. The other methods toggle which header groups are visible and
 * whether the add buttons can be pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;

public class InfomationUserController : MonoBehaviour 
{
    public Text LevelInfomationText;
    public Text LevelExpInfo;
    public Text StaminaText;
    public Text CoinText;
    public Text GemText;
    public Button ButtonGem;
    public Button ButtonCoin;
    public Image DataExpLevelUser;

    public Sprite DisableAddButtonSprite;
    public Sprite AddButtonSprite;

    private void OnEnable()
    {
        SetData();
        // SetData writes "LEVEL n"; this line then replaces it with the bare number.
        LevelInfomationText.text = "" + Singleton<Gamemanager>.Instance.UserData.LevelUserInfomation;
        int currentExp = Singleton<Gamemanager>.Instance.UserData.CurrentExp;
        int expNeedUpgrade = Singleton<Gamemanager>.Instance.UserData.ExpNeedUpgrade;
        LevelExpInfo.text = currentExp + " / " + expNeedUpgrade;
        // Remap turns currentExp in 0..expNeedUpgrade into an x scale in 0..1, e.g. 30 of 120
        // gives 0.25.
        DataExpLevelUser.transform.localScale = new Vector3(MMMaths.Remap(currentExp, 0, expNeedUpgrade, 0, 1), 1, 1);
    }

    public void SetData()
    {
        LevelInfomationText.text = "LEVEL " + Singleton<Gamemanager>.Instance.UserData.LevelUserInfomation;
        StaminaText.text =  Singleton<Gamemanager>.Instance.UserData.Stamina +"/ 30";
     
        int shownCoin  = 0;
        // TryParse yields 0 for text that is not an integer, so the counter then animates up from
        // zero.
        int.TryParse(CoinText.text, out shownCoin);
        int shownGem = 0;
        int.TryParse(GemText.text, out shownGem);



        // Get Coin And Gem
        Singleton<Gamemanager>.Instance.UserData.Coin = PlayerPrefs.GetInt(StaticDatagame.Coin);
        Singleton<Gamemanager>.Instance.UserData.Gem = PlayerPrefs.GetInt(StaticDatagame.Gem);

        CoinText.GetComponent<SlidingNumber>().SetNum(Singleton<Gamemanager>.Instance.UserData.Coin,shownCoin);
        GemText.GetComponent<SlidingNumber>().SetNum(Singleton<Gamemanager>.Instance.UserData.Gem, shownGem);
        

      
    }
    public void UpdateInfo(int index)
    {
        // Only indices 2 (coins) and 3 (gems) do anything; the value comes from UserData as it
        // stands, not from PlayerPrefs.
        switch (index)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                int shownCoin = 0;
                int.TryParse(CoinText.text, out shownCoin);
                CoinText.GetComponent<SlidingNumber>().SetNum(Singleton<Gamemanager>.Instance.UserData.Coin, shownCoin);
                break;
            case 3:
                int shownGem = 0;
                int.TryParse(GemText.text, out shownGem);
                GemText.GetComponent<SlidingNumber>().SetNum(Singleton<Gamemanager>.Instance.UserData.Gem, shownGem);
                break;
            default:
                break;
        }
    }

    public void ResetDataUi()
    {
        LevelInfomationText.text ="";
        // Leaves the counters at 0 so the next SetData animates from zero.
        StaminaText.text = "0/0";
        CoinText.text = "0";
        GemText.text = "0";
    }
    public void AddCoin()
    {
        // Each call registers one more listener on the coin group's third child, so two calls make
        // a click add 4000.
        this.CoinText.transform.parent.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
        {
            int shownCoin = 0;
            int.TryParse(CoinText.text, out shownCoin);
            Singleton<Gamemanager>.Instance.UserData.Coin += 2000;

            CoinText.GetComponent<SlidingNumber>().SetNum(Singleton<Gamemanager>.Instance.UserData.Coin, shownCoin);
        });
    }

    public void OpenShopCoin()
    {

        // Three cases: if the shop is already open, just snap its pager to index 3; if the card
        // view is open, close it through its X button, open the shop at index 3 and show the
        // button area again; otherwise open the shop at index 3.
        if (Singleton<GuiMenuController>.Instance.Shop.gameObject.activeSelf)
        {
            Singleton<GuiMenuController>.Instance.Shop.ViewTextShop.SnapTo(3);
                  
        }        
        else if(Singleton<GuiMenuController>.Instance.ViewCardController.gameObject.activeSelf)
        {
            Singleton<GuiMenuController>.Instance.ViewCardController.XButton.onClick.Invoke();
                Singleton<GuiMenuController>.Instance.Shop_Button.TaskOnClick(true, 3);
            Singleton<GuiMenuController>.Instance.ButtonControllerArea.gameObject.SetActive(true);
        }    
        
       
        else
        {
            Singleton<GuiMenuController>.Instance.Shop_Button.TaskOnClick(true, 3);
        }
    }

    public void OpenShopGem()
    {
        // Same routing as OpenShopCoin with index 2.
        if (Singleton<GuiMenuController>.Instance.Shop.gameObject.activeSelf)
        {
            Singleton<GuiMenuController>.Instance.Shop.ViewTextShop.SnapTo(2);
        }
        else if (Singleton<GuiMenuController>.Instance.ViewCardController.gameObject.activeSelf)
        {
            Singleton<GuiMenuController>.Instance.ViewCardController.XButton.onClick.Invoke();

            Singleton<GuiMenuController>.Instance.Shop_Button.TaskOnClick(true, 2);
            Singleton<GuiMenuController>.Instance.ButtonControllerArea.gameObject.SetActive(true);
        }
        else
        {
            Singleton<GuiMenuController>.Instance.Shop_Button.TaskOnClick(true, 2);
        }
    }

    public void ActiveAll()
    {
        // Shows the level, stamina, coin and gem groups and makes both add buttons usable with the
        // normal sprite.
        this.LevelInfomationText.transform.parent.parent.gameObject.SetActive(true);
        this.StaminaText.transform.parent.gameObject.SetActive(true);
        CoinText.transform.parent.gameObject.SetActive(true);
        GemText.transform.parent.gameObject.SetActive(true);

        ButtonCoin.interactable = true;
        ButtonGem.interactable = true;

        ButtonCoin.GetComponent<Image>().sprite = AddButtonSprite;
        ButtonGem.GetComponent<Image>().sprite = AddButtonSprite;
    }
    public void DeActiveButtonCoinGem()
    {
        // Disabled buttons also get DisableAddButtonSprite so their look matches their state.
        ButtonCoin.interactable = false;
        ButtonGem.interactable = false;
        ButtonCoin.GetComponent<Image>().sprite = DisableAddButtonSprite;
        ButtonGem.GetComponent<Image>().sprite = DisableAddButtonSprite;
    }

    public void ActiveButtonCoinGem()
    {
        ButtonCoin.interactable = true;
        ButtonGem.interactable = true;

        ButtonCoin.GetComponent<Image>().sprite = AddButtonSprite;
        ButtonGem.GetComponent<Image>().sprite = AddButtonSprite;
    }

    public void TurnOnCoinGem()
    {
        // Leaves only coin and gem visible, with their add buttons disabled.
        this.LevelInfomationText.transform.parent.parent.gameObject.SetActive(false);
        this.StaminaText.transform.parent.gameObject.SetActive(false);
        CoinText.transform.parent.gameObject.SetActive(true);
        GemText.transform.parent.gameObject.SetActive(true);

        ButtonCoin.interactable = false;
        ButtonGem.interactable = false;

        ButtonCoin.GetComponent<Image>().sprite = DisableAddButtonSprite;
        ButtonGem.GetComponent<Image>().sprite = DisableAddButtonSprite;
    }
}
