/*
 * Shows one enemy from EnemyArray, where id N maps to element N-1. It plays that enemy's attack
 * animation and, after the attack's duration, switches it to Idle. PreviewEnemy turns the unit on
 * and records its id so DisActive can later hide that same unit. Animation names and durations
 * come from the unit's AnimationController and are matched by index.
 */
using Spine.Unity;
using UnityEngine;

public class EnemyPreview : MonoBehaviour
{
    public SkeletonAnimation[] EnemyArray;
    public float YPositionIndex;
    public Transform Position;
    int _lastEnemyIdView = -5;

    private void Awake()
    {
        // Places the preview YPositionIndex below the Position anchor at z -2; for example, an
        // anchor at y 3 with YPositionIndex 1.5 gives y 1.5.
        transform.position = new Vector3(Position.position.x, Position.position.y - YPositionIndex, -2);
    }
	
    public void PreviewEnemy(int enemyId)
    {
        _lastEnemyIdView =  enemyId;
        EnemyArray[enemyId -1].gameObject.SetActive(true);
        FirtViewAttack(enemyId , "Attack");
    }
    public void DisActive()
    {
        EnemyArray[_lastEnemyIdView -1].gameObject.SetActive(false);
    }
    public void FirtViewAttack(int enemyId, string attackName = "Attack")
    {
        // Enemies with these ids are still shown but keep their current animation.
        if (enemyId == 11 || enemyId == 17 || enemyId == 19)
        {
            return;
        }
        AnimationController animT = EnemyArray[enemyId - 1].GetComponent<AnimationController>();

        SkeletonAnimation SA = animT.GetComponent<SkeletonAnimation>();

        animT.UpdateAnimationDuration();
        if (CheckExistAniamtion(enemyId, attackName))
        {
            SA.loop = true;
            SA.AnimationName = attackName;
            // If attackName is not listed, the unit is left as it is; otherwise the attack loops
            // until this delayed callback replaces it with Idle.
            MEC.Timing.CallDelayed(GetDurationAnimation(enemyId, attackName), () =>
            {
                SA.loop = true;
                SA.AnimationName = "Idle";
            });
        }
    }
    public bool CheckExistAniamtion(int enemyId, string nameAnimation)
    {
        AnimationController animT = EnemyArray[enemyId - 1].GetComponent<AnimationController>();

        foreach (var animationName in animT.AnimationName)
        {
            if (animationName == nameAnimation)
            {
                return true;
            }
        }

        return false;
    }
    
    public float GetDurationAnimation(int enemyId, string AnimationName)
    {
        AnimationController animT = EnemyArray[enemyId -1].GetComponent<AnimationController>();

        for (int i = 0; i < animT.AnimationName.Length; i++)
        {
            if (animT.AnimationName[i] == AnimationName)
            {
                return animT.AnimationDuration[i];
            }
        }
        // Returns 0 when no name matches.
        return 0;
    }

    
}
