/*
 * Burrowing variant of the moving controller. While underground it scales movement by
 * SpeedMoveinGround, and once the sibling AiEnemyControllerExtenMiner reports that it has
 * surfaced, it moves at normal speed and plays animationMove2 for PlayMove2.
 */
using UnityEngine;

public class MovingControllerCharacterExtendMiner : MovingControllerCharacter
{
	public float SpeedMoveinGround;
	public string animationMove2 = "Move2";
	protected override void Update()
	{
		if (Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Frozen)
		{
			return;
		}
		if (Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Moving)
		{
			if (_time < TimeToPlayAudio)
			{
				_time += Time.deltaTime;
			}
			else
			{
				PlayAbilityStartSfx();
				_time -= TimeToPlayAudio;
			}
		}
	}
	public override void Move()
	{
		// On surfacing the multiplier is overwritten with 1, so it stays at normal speed from then
		// on.
		if(!GetComponent<AiEnemyControllerExtenMiner>().IsInGround)
		{
			SpeedMoveinGround = 1;
		}
		if (Character.Data.Direction == CharacterData.MovingDirection.Left)
		{
			_transform.localPosition += Character.Data.Speed * Vector3.right * Time.deltaTime*SpeedMoveinGround;
		}
		else
		{
			_transform.localPosition += Character.Data.Speed * Vector3.left * Time.deltaTime*SpeedMoveinGround;
		}
	}
	public override void PlayMove2()
	{
		// Plays its own named animation instead of the balloon controller's run.
		_animation.PlayAnimationWithName(animationMove2);
	}
}
