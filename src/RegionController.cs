/*
 * Shows one region of the map at a time, each region being a LevelController paired with the
 * background at the same index in GuiMenuController.MapBGs.
 */
using UnityEngine;

public class RegionController : MonoBehaviour 
{
    public LevelController[] LevelControllers;
    int CurrentRegion;
    void Start()
    {
        // Defaults to 0 when nothing was saved, so the first region opens.
        CurrentRegion =   PlayerPrefs.GetInt(StaticDatagame.CurrentRegion);
        for (int i = 0; i < LevelControllers.Length; i++)
        {
            if (i == CurrentRegion)
            {
                ActiveRegion(i, true);
            }
            else
            {
                ActiveRegion(i, false);
            }
        }
        
    }

    public void  ActiveRegion(int index, bool act = true)
    {
        LevelControllers[index].gameObject.SetActive(act);
        Singleton<GuiMenuController>.Instance.MapBGs[index].gameObject.SetActive(act);
    }
}
