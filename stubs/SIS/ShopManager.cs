// Stand-in for Simple IAP System's ShopManager: the shop window with its product entries (IAPItems
// below it) and its message window.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace SIS
{
    public class ShopManager : MonoBehaviour
    {
        public static ShopManager instance;
        public static event Action<string> itemSelectedEvent;
        public static event Action<string> itemDeselectedEvent;

        public GameObject errorWindow;
        public Text errorText;
        public Button Xbutton;

        void Awake() { instance = this; }

        public static ShopManager GetInstance() => instance;

        public static IAPItem GetIAPItem(string id) =>
            instance ? instance.GetComponentsInChildren<IAPItem>(true).FirstOrDefault(i => i.productId == id) : null;

        /// <summary>Shows the message in the message window.</summary>
        public static void ShowMessage(string text)
        {
            if (instance.errorText != null) instance.errorText.text = text;
            if (instance.errorWindow != null) instance.errorWindow.SetActive(true);
        }

        /// <summary>Closes the message window (the call of its close button).</summary>
        public void CloseMessage() => errorWindow.SetActive(false);
    }
}
