/*
 * Declares a component with no members, so it adds no behavior.
 */
using Firebase.Analytics;
using UnityEngine;
using DG.Tweening;

public class MonthlyController : MonoBehaviour
{
    
}
