/*
 * Declares an empty MonoBehaviour component with no fields or behaviour.
 */
using MovementEffects;
using UnityEngine;
using UnityEngine.UI;

public class MOTConntroller : MonoBehaviour
{
}
