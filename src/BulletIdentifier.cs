/*
 * Marks an object with a single isAttackRange flag and no behaviour.
 */
using UnityEngine;

public class BulletIdentifier : MonoBehaviour {

	public bool isAttackRange;
}
