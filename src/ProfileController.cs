/*
 * Drives a tutorial speaker panel. SetUp picks the portrait and dialog sprites, and the hand image
 * is swung by a looping Movement Over Time rotation, started either from a context menu entry or
 * from the MoveHand coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MEC;
using MovementEffects;
using MovementEffects.Extensions;
using UnityEngine;
using UnityEngine.UI;

public class ProfileController : MonoBehaviour
{
    public Image profileCharacter;
    public List<Sprite> ProfileCharacterSprites;
    public Image backgroundDialog;
    public Image hand;
    public Text textDialog;
    public List<Sprite> DialogSprites;
    

    [Header("Setting Hand")]
    public float TimeMove;
    public float Inertia;

    public float Elasticity;
    class HandContainer
    {
        public Vector3 targetPosition;
        public Boolean isMoving;
    }


   

    /// <summary>
    /// Index 1 uses the first sprite of each list and index 2 the second; any other index leaves
    /// the current sprites as they are.
    /// </summary>
    public void SetUp(int index)
    {
        switch (index)
        {
            case 1:
                profileCharacter.sprite = ProfileCharacterSprites[0];
                backgroundDialog.sprite = DialogSprites[0];
                break;
            case 2:
                profileCharacter.sprite = ProfileCharacterSprites[1];
                backgroundDialog.sprite = DialogSprites[1];
                break;
                
            default:
                break;
        }
    }

    [ContextMenu("t")]
    public void test()
    {
        var handContainer = new Effect<HandContainer, Vector3>
        {
            Duration = 1,
            RetrieveEnd = me => me.targetPosition
        };
        Movement.Run(hand.transform.MoTLocalSpaceRotateTo(TimeMove, Quaternion.Euler(new Vector3(0,0,-10)))).Loop = true;

    }

    public IEnumerator<float> MoveHand(float _timeWait)
    {
        
        // Rotates the hand toward -10 degrees about z over TimeMove seconds and repeats; Loop is
        // set on the handle that Run returns.
        Movement.Run(hand.transform.MoTLocalSpaceRotateTo(TimeMove,Quaternion.Euler(new Vector3(0,0,-10)))).Loop = true;

        // As an MEC coroutine it then waits _timeWait seconds and ends, leaving the swing looping.
        yield return Timing.WaitForSeconds(_timeWait);
    }
}
