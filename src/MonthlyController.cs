using Firebase.Analytics;
using ExtraUlils.ReferenceData;
using MoreMountains.Feedbacks;
using Stores;
using UnityEngine;
using DG.Tweening;

public class MonthlyController : MonoBehaviour
{
    
}
