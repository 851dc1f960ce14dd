// Stand-in for Simple IAP System's DBManager: the funds ("coins", "gems"), kept in PlayerPrefs under
// their own names (where the game also reads them back), so they last from one run to the next.
using UnityEngine;

namespace SIS
{
    public class DBManager : MonoBehaviour
    {
        static readonly string[] funds = { "coins", "gems" };
        static DBManager instance;

        void Awake() { instance = this; }

        public static DBManager GetInstance() => instance;

        /// <summary>Sets up each fund that is not there yet, at 0.</summary>
        public void Init()
        {
            foreach (var fund in funds)
                if (!PlayerPrefs.HasKey(fund)) PlayerPrefs.SetInt(fund, 0);
        }

        public static void ClearAll()
        {
            foreach (var fund in funds) PlayerPrefs.DeleteKey(fund);
        }

        public static int GetFunds(string currency) => PlayerPrefs.GetInt(currency);
        public static void SetFunds(string currency, int value) => PlayerPrefs.SetInt(currency, value);
        public static void IncreaseFunds(string currency, int value) => SetFunds(currency, GetFunds(currency) + value);
        /// <summary>The callers pass false as the third argument; it changes nothing here.</summary>
        public static void IncreaseFunds(string currency, int value, bool flag) => IncreaseFunds(currency, value);
    }
}
