/*
 * The settings panel: the Facebook logout control shows only while the player is logged in, and
 * the Google logout control once Play Games sign-in succeeds (ChangeStateGoogle).
 */
using UnityEngine;

public class SettingController : MonoBehaviour
{
    public GameObject LogoutFacebook;
    public GameObject LogoutGoogle;

    public void ChangeStateGoogle(bool isLoggedIn)
    {
        LogoutGoogle.SetActive(isLoggedIn);
    }
}
