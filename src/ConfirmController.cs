/*
 * A confirm popup of the shop: its Claim button is what the player presses to accept (the
 * purchase code wires what it does).
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmController : MonoBehaviour
{
    public Button Claim;
}
