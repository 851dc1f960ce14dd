/*
 * Has an empty Start and does nothing at runtime.
 */
using UnityEngine;

public class ResizeWorldCanvas : MonoBehaviour
{
    private void Start() {
    }
}
