/*
 * Active stores the target, root and duration and freezes this character through
 * FrozenControllerCharacter for activeTime seconds; Update is empty, so the stored fields are not
 * read in this class.
 */
using Firebase.Analytics;
using UnityEngine;
using MEC;

public class RocketSkillController : MonoBehaviour
{
    private bool _isRunning;
    private float _activeTime;
    private float _speed;
    private float t;
    private Transform _transform;
    private Transform Root;
    public GameObject Effect_Attack;

    private void Update()
    {
    }

    public void Active(float activeTime,Transform _target,Transform _root)
    {
        _transform = _target;
        _isRunning = true;
        _activeTime = activeTime;
        Root = _root;
        GetComponent<FrozenControllerCharacter>().Active(activeTime);
    }
}
