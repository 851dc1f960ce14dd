/*
 * Empty component: attaching it adds no fields or behaviour.
 */
using MEC;
using UnityEngine;

public class OverRangerSkillInRange : MonoBehaviour
{

}
