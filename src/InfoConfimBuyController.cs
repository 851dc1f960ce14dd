/*
 * Fills a purchase summary with limits for each rarity and with coin and gem amounts.
 */
using UnityEngine;

public class InfoConfimBuyController : MonoBehaviour
{
    public UnityEngine.UI.Text AmountCommon;
    public UnityEngine.UI.Text AmountRare;
    public UnityEngine.UI.Text AmountEpic;
    public UnityEngine.UI.Text AmountLegend;
    public UnityEngine.UI.Text AmountCoin;
    public UnityEngine.UI.Text AmountGem;
    public void Setup(int commonCount,int rareCount,int epicCount,int legendCount,int coinCount,int gemCount)
    {
      // Rarity limits read as "max 3x" for a count of 3, while the coin and gem amounts show as
      // bare numbers.
      AmountCommon.text = "max " + commonCount +"x";
       AmountRare.text = "max " + rareCount+"x";
       AmountEpic.text = "max " + epicCount+"x";
       AmountLegend.text = "max " + legendCount+"x";
       AmountCoin.text = coinCount +"";
       AmountGem.text = gemCount +"";
       // The gem row's parent is always hidden, even though its text was just filled.
       AmountGem.transform.parent.gameObject.SetActive(false);
    }

}
