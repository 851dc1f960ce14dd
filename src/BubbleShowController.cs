/*
 * Shows a random speech bubble chosen from the children of Bubble. Active checks the mode flags:
 * IsExceptSpecial picks only among non-special bubbles, IsOnlySellectInSpecial picks only from
 * ExceptSpecialBubble, and otherwise any child may be picked. ChangeToSpecial and ChangeToNormal
 * switch between the first two modes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class BubbleShowController : MonoBehaviour {

	public GameObject Bubble;
    public List<GameObject>ExceptSpecialBubble;
    /// <summary>
    /// This list is filled in Start, so the Active methods need Start to have run first.
    /// </summary>
    private List<GameObject> ListBubblies;
    //Setting
    [Range(0,100)]
    [Header("setting")]
    public float RateShowBubble;
    public bool IsExceptSpecial;
    public bool IsOnlySellectInSpecial;
    [Range(0,100)]
    public float RateShowSpecialBubble;
    // Use this for initialization
    void Start () {
        ListBubblies = new List<GameObject>();
		for (int i = 0; i < Bubble.transform.childCount; i++) {
            ListBubblies.Add(Bubble.transform.GetChild(i).gameObject);
		}
        // When this object is mirrored by a negative x scale, Bubble's x scale is set to -1;
        // otherwise it is 1.
        if(transform.localScale.x < 0)
        {
			Bubble.transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
			Bubble.transform.localScale = new Vector3(1, 1, 1);
        }
    }
    public void ActiveNormalBubble()
    {
        if(UltiGenerics.RandomMaxTwice(RateShowBubble)&& ListBubblies.Count > 0)
        {
           if(ExceptSpecialBubble.Count>0)
            {
                // Except compares by reference, so it leaves the children that are not listed as
                // special. If every child is special, nothing is shown.
                var MyList = ListBubblies.Except(ExceptSpecialBubble).ToList();
                if(MyList.Count >0)
                {
					// Bubbles are only switched on here and are never switched off here.
					MyList.GetRandomItemInList().SetActive(true);

                }
            }
            else
            {
				ListBubblies.GetRandomItemInList().SetActive(true);
            }
        }
    }
    public void ActiveSpecialBubble()
    {
        if (UltiGenerics.RandomMaxTwice(RateShowSpecialBubble) && ExceptSpecialBubble.Count > 0)
        {
			if (ExceptSpecialBubble.Count == 1)
			{
				ExceptSpecialBubble[0].SetActive(true);

			}
			else
			{
				ExceptSpecialBubble.GetRandomItemInList().SetActive(true);
			}
		}
    }
    public void ActiveInAll()
    {
		if (UltiGenerics.RandomMaxTwice(RateShowBubble) && ListBubblies.Count > 0 && ListBubblies.Count >0)
		{
			if (ListBubblies.Count == 1)
			{
				ListBubblies[0].SetActive(true);

			}
			else
			{
				ListBubblies.GetRandomItemInList().SetActive(true);
			}
		}
	}
    public void Active()
    {
        if(IsExceptSpecial)
        {
            ActiveNormalBubble();
        }
        else
        {
            if(IsOnlySellectInSpecial)
            {
                ActiveSpecialBubble();

            }else
            {
                ActiveInAll();
            }
        }
    }
    public void ChangeToSpecial()
    {
        IsExceptSpecial = false;
        IsOnlySellectInSpecial = true;
    }
    public void ChangeToNormal()
    {
        IsExceptSpecial = true;
        IsOnlySellectInSpecial = false;
    }
}
