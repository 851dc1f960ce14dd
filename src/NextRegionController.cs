/*
 * Button handler that moves the map view forward to region NextRegion and hides CurrentRegion,
 * mirroring BackRegionController.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;

public class NextRegionController : MonoBehaviour 
{
    public RegionController regions;
    public int NextRegion;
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
        regions.ActiveRegion(NextRegion);
        regions.ActiveRegion(CurrentRegion, false);
		StaticDatagame.CurrentRegionIndex = NextRegion;
        // Saving the index makes RegionController.Start open this region on the next load.
        PlayerPrefs.SetInt(StaticDatagame.CurrentRegion, NextRegion);
	}
}
