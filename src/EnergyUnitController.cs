/*
 * Component holding an Animator field and no methods.
 */
using UnityEngine;

public class EnergyUnitController : MonoBehaviour
{

    Animator _animator;
}
