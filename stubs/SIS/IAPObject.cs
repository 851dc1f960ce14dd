// Stand-in for Simple IAP System's IAPObject: one product of the shop, with its price. A price in a
// fund (fund "gems" or "coins") is paid from that fund; a product without a fund costs real money.
using System;
using UnityEngine.Purchasing;

namespace SIS
{
    [Serializable]
    public class IAPObject
    {
        public string id;
        public ProductType type = ProductType.Consumable;
        public string fund;
        public int price;
    }
}
