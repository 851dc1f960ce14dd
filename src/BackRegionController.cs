/*
 * Button handler that moves the map view from one region back to an earlier one through a shared
 * RegionController.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;

public class BackRegionController : MonoBehaviour 
{

    public RegionController regions;
    public int BackRegion;
    public int CurrentRegion;
    private void OnEnable()
    {
        this.GetComponent<Button>().onClick.AddListener(() =>
        {
            TaskOnClick();
        });
    }
    public void TaskOnClick()
    {
        regions.ActiveRegion(BackRegion);
        regions.ActiveRegion(CurrentRegion,false);
        // Stored both in memory and in PlayerPrefs so RegionController.Start reopens this region
        // on the next load.
        StaticDatagame.CurrentRegionIndex = BackRegion;
        PlayerPrefs.SetInt(StaticDatagame.CurrentRegion,BackRegion);
    }
}
