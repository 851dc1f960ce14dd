/*
 * Keeps a label in step with whether TarGet sits above or below Content as the list scrolls, and
 * scrolls to TopContent each time the object is enabled. Update writes the label only when the
 * side changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewTextController : MonoBehaviour
{
    public Transform TarGet;
    public Transform Content;
    public Transform TopContent;
    public Text text;
    private Transform _transform;
    public ScrollRect scrollRect;
    public RectTransform contentPanel;
    /// <summary>
    /// Starts true, so nothing is written until TarGet first drops below Content.
    /// </summary>
    bool isRight = true;



    // Start is called before the first frame update
    void Start()
    {
        _transform = transform;
    }

    private void OnEnable()
    {
        SnapTo(TopContent.GetComponent<RectTransform>());
    }
    void Update()
    {

        if (isRight)
        {
            // Equal heights change nothing, so the label keeps its last value.
            if (TarGet.position.y < Content.position.y)
            {
                isRight = false;
                text.text = "Cards Not Found";
            }
        }
        else
        {
            if (TarGet.position.y > Content.position.y)
            {
                isRight = true;
                text.text = "Cards Found";
            }
        }
    }
    public void SnapTo(int index)
    {
        SnapTo(contentPanel.GetChild(index).GetComponent<RectTransform>());
    }
    public void SnapTo(RectTransform target)
    {
        // Rebuilds layout first so the positions read below are current.
        Canvas.ForceUpdateCanvases();

        // Moves the content by the gap between its own position and the target's in scrollRect's
        // local space, so the target's pivot lands on scrollRect's pivot.
        contentPanel.anchoredPosition =
                (Vector2)scrollRect.transform.InverseTransformPoint(contentPanel.position)
                - (Vector2)scrollRect.transform.InverseTransformPoint(target.position);
    }
}
