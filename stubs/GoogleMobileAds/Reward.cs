// Stand-in for Google Mobile Ads' Reward: the event data of a rewarded video's reward.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs { }
}
