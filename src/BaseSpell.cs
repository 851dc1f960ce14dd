/*
 * Base for Character spells: Active caches the Character and marks the spell running, then
 * GetListTarGet gathers opposing units inside a box around the spell. Active must run first,
 * because the search reads the Character's target lands.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseSpell : MonoBehaviour
{
	protected Character _character;



	public AudioClip sound;

	protected float _time;

	protected bool _isRunning;

	public virtual void Active(Vector2 vec, CharacterData.KindOfEnemy kindOfEnemy)
	{
		this._character = base.GetComponent<Character>();
		this._isRunning = true;
	}
	/// <summary>
	/// A Player caster scans enemy positions and an Enemy caster scans player positions, once per
	/// land in TargetLand; any other kind gets an empty list.
	/// </summary>
	protected virtual List<Transform> GetListTarGet(CharacterData.KindOfEnemy kindOfEnemy, Vector2 size)
	{
		List<Transform> targets = new List<Transform>();
		Vector2 _pos = transform.position;
		if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
		{
			foreach (string _target in _character.Data.TargetLand)
			{
				foreach (Transform _tranform in Singleton<Gamemanager>.Instance.EnemyDataPosition[_target])
				{
					if (IsTouch(_pos, _tranform.position, size))
					{
						targets.Add(_tranform);
					}
				}
			}
		}
		else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
		{
			foreach (string _target in _character.Data.TargetLand)
			{
				foreach (Transform _tranform in Singleton<Gamemanager>.Instance.PlayerDataPosition[_target])
				{
					if (IsTouch(_pos, _tranform.position, size))
					{
						targets.Add(_tranform);
					}
				}
			}
		}
		return targets;
	}

	/// <summary>
	/// Strict box test with size as half-widths: from (0,0) with size (2,1), a target at (1.5,0.2)
	/// touches but one at (2,0) does not.
	/// </summary>
	protected bool IsTouch(Vector2 position, Vector2 target, Vector2 size)
	{
		if (Mathf.Abs(target.x - position.x) < size.x && Mathf.Abs(target.y - position.y) < size.y)
		{
			return true;
		}
		return false;
	}

}
