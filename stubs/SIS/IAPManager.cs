// Stand-in for Simple IAP System's IAPManager: the products (set by the host's builder as the
// inspector would) and their purchase. Billing is not rebuilt here and answers unpaid: a real-money
// product fails through purchaseFailedEvent (logging one line saying so); a product priced in a
// fund succeeds (purchaseSucceededEvent) only while the fund holds the price. The fund is not
// charged here: the game's purchase listener pays and charges.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SIS
{
    public class IAPManager : MonoBehaviour
    {
        public static bool isDebug;
        public static event Action<string> purchaseSucceededEvent;
        public static event Action<string> purchaseFailedEvent;
        static IAPManager instance;

        public List<IAPObject> products = new List<IAPObject>();

        void Awake() { instance = this; }

        public static IAPObject GetIAPObject(string id) => instance ? instance.products.Find(p => p.id == id) : null;

        public static void PurchaseProduct(string id)
        {
            var product = GetIAPObject(id);
            if (product == null) purchaseFailedEvent?.Invoke("Product not found: " + id);
            else if (string.IsNullOrEmpty(product.fund))
            {
                Debug.Log("Billing: not rebuilt here; " + id + " is not paid for");
                purchaseFailedEvent?.Invoke("Purchase failed: billing is not available");
            }
            else if (DBManager.GetFunds(product.fund) < product.price) purchaseFailedEvent?.Invoke("Insufficient funds");
            else purchaseSucceededEvent?.Invoke(id);
        }
    }
}
