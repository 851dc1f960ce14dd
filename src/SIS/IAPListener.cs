/*
 * Turns store and shop events into game effects. Init subscribes four handlers to static events on
 * IAPManager and ShopManager. For each successful purchase id, the handler looks up the product,
 * marks its shop item as owned when the product is not consumable, and maps the id through a
 * switch to fund changes, a sound, a shop message or a chest. It then refreshes the user info
 * panel. Failed purchases show their error text in the shop, and select and deselect events are
 * only logged in debug mode. Chest purchases hand control to OpenChest, which arms the message's
 * Claim and X buttons so the chest opens once the player dismisses the message.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SIS
{
    //This script listens for messages from IAPManager and ShopManager and responds accordingly.
    public class IAPListener : MonoBehaviour
    {
        // The listener lives on an object kept across scenes, so this runs once.
        void Start() { Init(); }

        //For adding listeners to events
        public void Init()
        {
            // Handlers are added with +=, so each call to Init adds another subscription; calling
            // it twice would run every handler twice per event.
            IAPManager.purchaseSucceededEvent += HandleSuccessfulPurchase;
            IAPManager.purchaseFailedEvent += HandleFailedPurchase;
            ShopManager.itemSelectedEvent += HandleSelectedItem;
            ShopManager.itemDeselectedEvent += HandleDeselectedItem;
        }

        //For responding to successful purchase events.
        public void HandleSuccessfulPurchase(string id)
        {
            if (IAPManager.isDebug)
                Debug.Log("HandleSuccessfulPurchase: " + id);
            IAPObject _IAPObject = IAPManager.GetIAPObject(id);
            IAPItem _IAPItem = null;
            // The shop item is looked up only while a ShopManager instance exists, so purchases
            // made outside the shop still grant funds with _IAPItem left null.
            if(ShopManager.GetInstance())
            {
                _IAPItem = ShopManager.GetIAPItem(id);
            }
            // Only non-consumable products are marked as purchased on their shop item, and only
            // when both lookups succeeded; consumables are left as they are.
            if (_IAPItem != null && _IAPObject != null && _IAPObject.type != UnityEngine.Purchasing.ProductType.Consumable )
            {
                _IAPItem.Purchased(true);
            }
            // Each known id has fixed amounts. Gem packs only add gems, while the chest and coin
            // ids pass negative gem amounts, so gems are taken away as the cost; for example,
            // coin_pack_1 adds 1000 coins and removes 60 gems.
            switch (id)
            {
                case "gem_pack_1":
                    DBManager.IncreaseFunds("gems", 80);
                    // Gem and coin packs play the shop purchase sound at this listener's position,
                    // while the chest ids skip it and open a chest instead.
                    Singleton<Gamemanager>.Instance.PlayAudioBuyInShop(gameObject.transform.position);
                    ShowMessage("You got 80 gems");
                    break;
                case "gem_pack_2":
                    DBManager.IncreaseFunds("gems", 500);
                    Singleton<Gamemanager>.Instance.PlayAudioBuyInShop(gameObject.transform.position);
                    ShowMessage("You got 500 gems");
                    break;
                case "gem_pack_3":
                    DBManager.IncreaseFunds("gems", 1200);
                    Singleton<Gamemanager>.Instance.PlayAudioBuyInShop(gameObject.transform.position);
                    ShowMessage("You got 1200 gems");
                    break;
                case "gem_pack_4":
                    DBManager.IncreaseFunds("gems", 2500);
                    Singleton<Gamemanager>.Instance.PlayAudioBuyInShop(gameObject.transform.position);
                    ShowMessage("You got 2500 gems");
                    break;
                case "gem_pack_5":
                    DBManager.IncreaseFunds("gems", 6500);
                    Singleton<Gamemanager>.Instance.PlayAudioBuyInShop(gameObject.transform.position);
                    ShowMessage("You got 6500 gems");
                    break;
                case "gem_pack_6":
                    DBManager.IncreaseFunds("gems", 14000);
                    Singleton<Gamemanager>.Instance.PlayAudioBuyInShop(gameObject.transform.position);
                    ShowMessage("You got 14000 gems");
                    break;
                case "monthly_pack":
                    DBManager.IncreaseFunds("coins", 0);
                    DBManager.IncreaseFunds("gems", 2500);
                    Singleton<Gamemanager>.Instance.PlayAudioBuyInShop(gameObject.transform.position);
                    ShowMessage("You got 2500 gems");
                    // monthly_pack grants gems and also opens the same chest kind as
                    // legend_chest_1.
                    OpenChest(RewardChest.KindOfChest.Magic);
                    break;
                case "rare_chest_1":
                    DBManager.IncreaseFunds("gems", -210);
                    ShowMessage("Buy Chest Rare Success!");
                    OpenChest(RewardChest.KindOfChest.Silver);
                    break;
                case "epic_chest_1":
                    DBManager.IncreaseFunds("gems", -320);
                    ShowMessage("Buy Chest Epic Success!");
                    OpenChest(RewardChest.KindOfChest.Gold);
                    break;
                case "legend_chest_1":
                    DBManager.IncreaseFunds("gems", -1600);
                    ShowMessage("Buy Chest Legendary Success!");
                    OpenChest(RewardChest.KindOfChest.Magic);
                    break;
                case "coin_pack_1":
                    DBManager.IncreaseFunds("coins", 1000);
                    DBManager.IncreaseFunds("gems", -60);
                    Singleton<Gamemanager>.Instance.PlayAudioBuyInShop(gameObject.transform.position);
                    ShowMessage("Buy 1000 Coins Success!");
                    break;
                case "coin_pack_2":
                    DBManager.IncreaseFunds("coins", 10000);
                    DBManager.IncreaseFunds("gems", -500);
                    Singleton<Gamemanager>.Instance.PlayAudioBuyInShop(gameObject.transform.position);
                    ShowMessage("Buy 10000 Coins Success!");
                    break;
                case "coin_pack_3":
                    DBManager.IncreaseFunds("coins", 100000);
                    DBManager.IncreaseFunds("gems", -4500);
                    Singleton<Gamemanager>.Instance.PlayAudioBuyInShop(gameObject.transform.position);
                    ShowMessage("Buy 100000 Coins Success!");
                    break;
                default:
                    // Any other id is acted on only if it starts with card_offer_. The
                    // 11-character prefix is cut off and the rest is parsed as the offer number,
                    // so card_offer_3 buys offer 3. A suffix that is not an integer makes
                    // int.Parse throw, and ids without the prefix grant nothing.
                    if (id.StartsWith("card_offer_"))
                        Singleton<Gamemanager>.Instance.CardShopData.BuyOffer(int.Parse(id.Substring(11)), _IAPItem);
                    break;
            }
            // The top bar (and UserData's copy of the funds) shows what the purchase left.
            Singleton<GuiMenuController>.Instance.InfomationUserController.SetData();
        }

        // The bought chest opens when the message's Claim or X is pressed.
        private void OpenChest(RewardChest.KindOfChest kind)
        {
            // Claim is taken from the ConfirmController on the shop's error window and made
            // visible, so the player can open the chest from the message.
            Button _OpenChest = ShopManager.instance.errorWindow.GetComponent<ConfirmController>().Claim;
            _OpenChest.gameObject.SetActive(true);
            // Both buttons get a handler that opens the chest kind captured here. Whichever is
            // pressed first removes all listeners from both buttons, so the chest opens only once
            // and later messages do not reopen it. RemoveAllListeners also clears any other
            // listeners those buttons had.
            ShopManager.instance.Xbutton.onClick.AddListener(delegate {
                // Có IAP con này -> Mở rương ngay
                Singleton<GuiMenuController>.Instance.InitChestInShop(kind);
                Singleton<GuiMenuController>.Instance.ShopBuyChestObject.SetActive(true);
                // Tắt Listener đi
                ShopManager.instance.Xbutton.onClick.RemoveAllListeners();
                _OpenChest.onClick.RemoveAllListeners();
            });
            _OpenChest.onClick.AddListener(delegate {
                // Có IAP con này -> Mở rương ngay
                Singleton<GuiMenuController>.Instance.InitChestInShop(kind);
                Singleton<GuiMenuController>.Instance.ShopBuyChestObject.SetActive(true);
                // Tắt Button này đi
                _OpenChest.gameObject.SetActive(false);
                // Tắt Listener đi
                _OpenChest.onClick.RemoveAllListeners();
                ShopManager.instance.Xbutton.onClick.RemoveAllListeners();
            });
        }

        /// <summary>
        /// Purchase messages are dropped without notice when no shop instance exists.
        /// </summary>
        private void ShowMessage(string text) {
            if (ShopManager.GetInstance()){
                ShopManager.ShowMessage(text);
            }
        }

        //For responding to failed purchase events. Shows the error in the shop.
        private void HandleFailedPurchase(string error)
        {
            // The error string from the failed-purchase event is shown unchanged; with no shop
            // instance nothing is shown.
            if (ShopManager.GetInstance())
            {
                ShopManager.ShowMessage(error);
            }
        }

        //For responding to IAPItem selected events. We are just logging it.
        private void HandleSelectedItem(string id)
        {
            // Nothing is logged when isDebug is false.
            if (IAPManager.isDebug)
                Debug.Log("Selected: " + id);
        }

        //For responding to IAPItem deselected events. We are just logging it.
        private void HandleDeselectedItem(string id)
        {
            if (IAPManager.isDebug)
                Debug.Log("Deselected: " + id);
        }
    }
}
