/*
 * Switches between the logged-out and logged-in panels around the Facebook SDK login, and shows
 * the user's avatar sprite once FBManager has it. Login's callback runs SetInfoUser, which either
 * uses a profile sprite that is already loaded or starts a coroutine that requests it and polls
 * until it arrives.
 */
using Facebook.Unity;
using FeatureFB;
using MEC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FacebookController : MonoBehaviour
{

    public GameObject FB_On;
    public GameObject FB_Off;
    public Image avatarUser;

    private void Start()
    {
        FB_Off.SetActive(true);
        FB_On.SetActive(false);
    }

    public void Login()
    {
        FBManager.Instance.Login(new System.Action(() =>
        {
            SetInfoUser();
        }), null);
    }

    public void Logout()
    {
        FBManager.Instance.LogOut();
        FB_On.SetActive(false);
        FB_Off.SetActive(true);
    }

    void SetInfoUser()
    {
        if (FB.IsLoggedIn)
        {
            if (FBManager.Instance.profiles != null && FBManager.Instance.profiles != FBManager.Instance.defaultProfiles)
            {
                avatarUser.sprite = FBManager.Instance.profiles;
            }
            else
            {
                Timing.RunCoroutine(DowloadProfiles());
            }
            FB_On.SetActive(true);
            FB_Off.SetActive(false);
        }
        else
        {
            FB_On.SetActive(false);
            FB_Off.SetActive(true);
        }

    }

    IEnumerator<float> DowloadProfiles()
    {
		FB.API(FBManager.Instance.listQuery[1], HttpMethod.GET, FBManager.Instance.GetImage);
		// Waits a frame at a time until FBManager.GetImage has replaced the null or default
		// sprite; if that never happens, this keeps waiting.
		while (FBManager.Instance.profiles == null || FBManager.Instance.profiles == FBManager.Instance.defaultProfiles)
        {
            yield return 0;
        }
        avatarUser.sprite = FBManager.Instance.profiles;
    }
}
