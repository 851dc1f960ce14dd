/*
 * On Awake, moves the main camera to x = (CurrentLevel / 10) * 40, using integer division first,
 * so level 23 gives 80. It also stores MaxLevelMap / 10 as the map index.
 */
using I2.Loc;
using UnityEngine;

public class Setup : MonoBehaviour {

    private void Awake()
    {
        Camera.main.transform.position = new Vector3(Singleton<Gamemanager>.Instance.UserData.CurrentLevel / 10*40.0f, 0, -10);
        StaticDatagame.MaxMapIndex= Singleton<Gamemanager>.Instance.UserData.MaxLevelMap / 10;
    }
}
