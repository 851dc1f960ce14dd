// Stand-in for Simple IAP System's IAPItem: a product's entry (a button) in the shop window, with
// its price texts, detail and sold-out marks; a press of the button buys the product through
// IAPManager, and a bought product that is not consumable turns its button off.
using UnityEngine;
using UnityEngine.UI;

namespace SIS
{
    public class IAPItem : MonoBehaviour
    {
        public string productId;
        public Text[] price = new Text[0];
        public GameObject detail;
        public GameObject SoldOut;

        public void Purchase() => IAPManager.PurchaseProduct(productId);

        public void Purchased(bool state)
        {
            var button = GetComponent<Button>();
            if (button != null) button.interactable = !state;
        }

        public void HideDetail()
        {
            if (detail != null) detail.SetActive(false);
        }
    }
}
