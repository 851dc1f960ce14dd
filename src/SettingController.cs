/*
 * The settings panel: the Facebook logout control shows only while the player is logged in.
 */
using UnityEngine;

public class SettingController : MonoBehaviour
{
    public GameObject LogoutFacebook;
}
