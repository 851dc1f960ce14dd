/*
 * A MonoBehaviour with only an empty private SetUp method.
 */
using UnityEngine;

public class AIGamePLayController : MonoBehaviour
{
    private void SetUp()
    {
    }
}
