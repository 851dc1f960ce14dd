/*
 * Holds one region's map levels and shows the next-region button only when that region's last
 * level is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelController : MonoBehaviour
{
    MapLevel[] _maplevelArray;
    public NextRegionController _nextRegionController;

    public System.Collections.Generic.List<GameObject> ListCurrents;
    public System.Collections.Generic.List<GameObject> ListProfiles;

    public int tempCurrentMapRegion;
    private void Awake()
    {
         _maplevelArray = GetComponentsInChildren<MapLevel>(); 
    }
    void Start () 
    {
        ActiveNexLegion();
    }
  
    public void ActiveNexLegion()
    {
        // A StateMaps value of 1 marks a cleared level; the checked index is
        // (tempCurrentMapRegion+1)*10-1, e.g. 9 for region 0 and 29 for region 2.
        bool isActive = Singleton<Gamemanager>.Instance.StateMaps[(tempCurrentMapRegion+1) * 10 - 1] == 1;
                _nextRegionController.gameObject.SetActive(isActive);
    }

    public void DeActiveAllListCurrent()
    {
        foreach (var current in ListCurrents)
        {
            current.SetActive(false);
        }
    }

    public void DeActiveAllListProfile()
    {
        foreach (var current in ListProfiles)
        {
            current.SetActive(false);
        }
    }

}
