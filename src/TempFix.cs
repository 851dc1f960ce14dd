/*
 * Moves the enemy itself every frame after removing its AI controller; an Idle enemy is switched
 * to Moving and its walk animation started.
 */
using UnityEngine;

public class TempFix : EnemyBaseController {

	// Use this for initialization
	protected override void Start () {
        base.Start();
        Destroy(gameObject.GetComponent<AiEnemyController>());
    }
	
	// Update is called once per frame
	void Update ()
	{
	    if (GetComponent<Character>().Data.State.CurrentState == EnemyStates.CharacterConditions.Idle)
	    {
	        PlayMove();
	        
	        Move();
	        _attackControllerCharacter.Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Moving);
	        
	    }
	    else
	    {
	        Move();
	    }
	}
}
