/*
 * Declares an empty MonoBehaviour that carries no data or behaviour of its own.
 */
using UnityEngine;

public class SuicideIdentifier : MonoBehaviour
{


}
