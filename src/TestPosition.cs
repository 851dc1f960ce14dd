/*
 * Logs the object's world position and then its local position every frame for testing; Start
 * caches its parent Camera and its RectTransform.
 */
using UnityEngine;

public class TestPosition : MonoBehaviour
{
    private Camera _camera;
    private RectTransform _rect;

    // Start is called before the first frame update
    private void Start()
    {
        _camera = GetComponentInParent<Camera>();
        _rect = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    private void Update()
    {
        print(transform.position);
        print(transform.localPosition);
    }
}
