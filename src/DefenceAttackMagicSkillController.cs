/*
 * Holds a per-object magic damage reduction percentage, limited to 0–100 in the Inspector; the
 * class has no behaviour of its own.
 */
using UnityEngine;

public class DefenceAttackMagicSkillController : MonoBehaviour
{
    [Range(0,100)]
    public float DameMagicReduction;
}
