/*
 * Persists a RateData record as JSON in rateinfo.lu under Application.persistentDataPath. Save
 * builds the record from its arguments and overwrites the file, and Load reads it back.
 */
using UnityEngine;
using System;
using Firebase.Analytics;
using UnityEngine.UI;


public static class SaveLoadManager
{
    

    public static void Save(double _firstLaunchDate, int _launchTimes, int _userEventCounter, double _userRemindDate,
        int _launchTimesAfterRemind, double _userDeclineDate, double _userRateDate, string _rateVersion)
    {
        RateData data = new RateData(_firstLaunchDate, _launchTimes, _userEventCounter, _userRemindDate,
            _launchTimesAfterRemind, _userDeclineDate, _userRateDate, _rateVersion);
        System.IO.File.WriteAllText(Application.persistentDataPath + "/rateinfo.lu", JsonUtility.ToJson(data));
    }

    public static RateData Load()
    {
        // Returns null when the file is missing or when JsonUtility rejects the text with
        // ArgumentException. Other read errors are not caught.
        if (System.IO.File.Exists(Application.persistentDataPath + "/rateinfo.lu"))
        {
            string json = System.IO.File.ReadAllText(Application.persistentDataPath + "/rateinfo.lu");
            try
            {
                return JsonUtility.FromJson<RateData>(json);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
        else
        {
            return null;
        }
    }
}
