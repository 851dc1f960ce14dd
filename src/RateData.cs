/*
 * Holds eight public fields that SaveLoadManager turns into JSON and back with JsonUtility, which
 * writes and reads public fields. The parameterless constructor leaves every field at its default
 * value, and the other constructor fills each field in argument order.
 */
using System;

[Serializable]
public class RateData
{
    public double firstLaunchDate;
    public int launchTimes;
    public int userEventCounter;
    public double userRemindDate;
    public int launchTimesAfterRemind;
    public double userDeclineDate;
    public double userRateDate;
    public String rateVersion;

    public RateData(double _firstLaunchDate, int _launchTimes, int _userEventCounter, double _userRemindDate, int _launchTimesAfterRemind, double _userDeclineDate, double _userRateDate, String _rateVersion)
    {
        firstLaunchDate = _firstLaunchDate;
        launchTimes = _launchTimes;
        userEventCounter = _userEventCounter;
        userRemindDate = _userRemindDate;
        launchTimesAfterRemind = _launchTimesAfterRemind;
        userDeclineDate = _userDeclineDate;
        userRateDate = _userRateDate;
        rateVersion = _rateVersion;
    }
    public RateData()
    {

    }
}
