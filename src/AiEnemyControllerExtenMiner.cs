/*
 * Runs a burrowing unit that starts hidden underground and surfaces once a target comes within
 * AttackRange * coefficet. Start hides the mesh, collider and health bar, and removes the unit
 * from the shared position list, so opponents cannot pick it as a target. On surfacing, MyUdate
 * restores all of these and re-registers the unit, then uses the usual attack-or-walk logic.
 * IsInGround is shared with MovingControllerCharacterExtendMiner, which uses it to choose the
 * movement speed, and with GetTarget here, which uses it to choose which candidate to aim at.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using MEC;
using System;

public class AiEnemyControllerExtenMiner : AiEnemyController
{
	/// <summary>
	/// True from Start until the first frame a target enters the surfacing range. No code here sets
	/// it back to true.
	/// </summary>
	[HideInInspector]public bool IsInGround;
	public GameObject Shadow,EffectMiner,EffectMineGround;
	/// <summary>
	/// Multiplier on AttackRange that sets how close a target must come before the unit surfaces.
	/// </summary>
	public float coefficet;
    #region UNITY
    protected override void Start()
	{
		if(Shadow != null)
			Shadow.SetActive(false);
		if(EffectMiner != null)
			EffectMiner.SetActive(true);
		if(EffectMineGround != null)
			EffectMineGround.SetActive(false);
		// The renderer and collider are disabled so the unit is neither seen nor hit while
		// underground.
		GetComponent<HealthBar>().HideHeathBar();
        GetComponent<MeshRenderer>().enabled = false;
		GetComponent<BoxCollider2D>().enabled = false;
		if (transform.GetComponent<Character>().Data.KindofEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            // Removing the transform from the current ground's position list keeps the opposing
            // side's GetTarget from finding it until it surfaces and is re-added.
            Gamemanager.Instance.EnemyDataPosition[Gamemanager.Instance.GroundName].Remove(transform);
        }
        else
        {
            Gamemanager.Instance.PlayerDataPosition[Gamemanager.Instance.GroundName].Remove(transform);
        }
		IsInGround = true;
        // base.Start runs after the hiding, so the parent's setup sees the unit already
        // underground.
        base.Start();
	}

	protected override void MyUdate()
	{

		if (StaticDatagame.IsPause)
		{
			return;
		}
		if (_attackControllerCharacter.Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Dead)
		{
			return;
		}
		if (_attackControllerCharacter.Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Frozen)
        {
			return;
        }
		try
        {
			_target = GetTarget(_attackControllerCharacter.Character.Data.TargetLand, _attackControllerCharacter.Character.Data.KindofEnemy);
            if (_target == null && this.gameObject.tag != "Alien")
            {
                _target = Gamemanager.Instance.GetTowerTranform(_attackControllerCharacter.Character.Data.KindofEnemy);
            }
        }
		catch(Exception) { }
		finally
        {
            if (_target == null && this.gameObject.tag != "Alien")
            {
                _target = Gamemanager.Instance.GetTowerTranform(_attackControllerCharacter.Character.Data.KindofEnemy);
            }
            
        }
		
		if (_target == null)
        {
            return;
		}
        // Inside the surfacing band, the unit surfaces once and then either attacks (within
        // AttackRange) or keeps walking toward the target.
        if (Distance(_target.localPosition, _tranform.localPosition) < _attackControllerCharacter.Character.Data.AttackRange * coefficet)
		{
			if(IsInGround)
			{
				// Cleared first so this surfacing block runs only once. It also switches Move to
				// normal speed and GetTarget to the nearest candidate.
				IsInGround = false;
				if(EffectMiner != null)
					EffectMiner.SetActive(false);
				if(EffectMineGround != null)
					EffectMineGround.SetActive(true);

				GetComponent<MeshRenderer>().enabled = true;
				GetComponent<BoxCollider2D>().enabled = true;
                // Forces Moving and plays the alternate run animation through whichever
                // MovingControllerCharacter component is attached, so a Miner subclass plays its
                // own animationMove2.
                GetComponent<Character>().Data.State.ChangeState(EnemyStates.CharacterConditions.Moving);
                GetComponent<MovingControllerCharacter>().PlayMove2();
                if (transform.GetComponent<Character>().Data.KindofEnemy == CharacterData.KindOfEnemy.Enemy)
                {
                    Gamemanager.Instance.EnemyDataPosition[Gamemanager.Instance.GroundName].Add(transform);
                }
                else
                {
                    Gamemanager.Instance.PlayerDataPosition[Gamemanager.Instance.GroundName].Add(transform);
                }
                // The shadow appears 0.5 s before the end of the last entry in AnimationDuration.
                // For example, with 1.2 s it appears after 0.7 s.
                Timing.CallDelayed(GetComponent<AnimationController>().AnimationDuration[GetComponent<AnimationController>().AnimationDuration.Length - 1]-0.5f, () =>
                {

                    if (Shadow != null)
                        Shadow.SetActive(true);
                });
				
			}
			// Same attack logic as other units: the target's speed is negated as a lead for
			// Enemy-kind units, and the unit idles while the attack is unavailable.
			if (Distance(_target.localPosition, _tranform.localPosition) < _attackControllerCharacter.Character.Data.AttackRange)
            {
                if (IsAvaiableAttack())
                {
                    if (_attackControllerCharacter.Character.Data.KindofEnemy == CharacterData.KindOfEnemy.Enemy)
                    {
                        if (_target.GetComponent<Character>().Data.State.CurrentState == EnemyStates.CharacterConditions.Moving)
                        {
                            Attack(_target.localPosition.x, _target.localPosition.y, -_target.GetComponent<Character>().Data.Speed);
                        }
                        else
                        {
                            Attack(_target.localPosition.x, _target.localPosition.y, 0);
                        }
                    }
                    else
					{
						if (_target.GetComponent<Character>().Data.State.CurrentState == EnemyStates.CharacterConditions.Moving)
						{
							Attack(_target.localPosition.x, _target.localPosition.y, _target.GetComponent<Character>().Data.Speed);
						}
						else
						{
							Attack(_target.localPosition.x, _target.localPosition.y, 0);
						}
					}
                }
                else
                {
                    if (_attackControllerCharacter.Character.Data.State.CurrentState != EnemyStates.CharacterConditions.Idle
                        && _attackControllerCharacter.Character.Data.State.CurrentState != EnemyStates.CharacterConditions.Attack)
                    {
                        Idle();
                        _attackControllerCharacter.Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Idle);
                    }
                }
                
            }
			else
			{
                // Between AttackRange and the surfacing range, the unit keeps walking, now above
                // ground.
                if (_attackControllerCharacter.Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Moving)
                {
                    Move();
                }
                else if (_attackControllerCharacter.Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Idle)
                {
                    PlayMove();
                    Move();
                    _attackControllerCharacter.Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Moving);
                }
            }
            
		}
		else
		{
            if (_attackControllerCharacter.Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Moving)
            {
                Move();
            }
            else if (_attackControllerCharacter.Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Idle)
            {
                PlayMove();
                Move();
                _attackControllerCharacter.Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Moving);
            }
        }
	}
	/// <summary>
	/// Collects opposing units on the listed lands that are still ahead of this unit. A Player-kind
	/// unit looks at larger x and an Enemy-kind unit at smaller x. Returns null when there are
	/// none. A land name missing from the dictionary throws, which the caller's catch absorbs.
	/// </summary>
	protected override Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        List<Transform> transforms = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {

            foreach (string _target in target)
            {
                foreach (Transform item in Gamemanager.Instance.EnemyDataPosition[_target])
                {
                    if (_tranform.position.x < item.position.x)
                    {
                        transforms.Add(item);
                    }
                }
            }
        }
        else
        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string _target in target)
            {
                foreach (Transform item in Gamemanager.Instance.PlayerDataPosition[_target])
                {
                    if (_tranform.position.x > item.position.x)
                    {
                        transforms.Add(item);
                    }
                }
            }
        }
        if (transforms.Count == 0)
        {
            return null;
        }
        // Sorted farthest first. Example: distances 5, 3 and 1 give [5, 3, 1].
        transforms = transforms.OrderByDescending(unit => DistanceBetween(unit.localPosition, _tranform.localPosition)).ToList();
        // With that example, an underground unit aims at index 1 (distance 3) and a surfaced unit
        // aims at the last entry (distance 1). A single candidate is returned either way.
        if (transforms.Count > 1 && IsInGround)
        {
            return transforms[1];
        }
        else
        if (transforms.Count > 1 && !IsInGround)
        {
			return transforms.LastOrDefault();
        }
        return transforms.FirstOrDefault();
    }
    #endregion
}
