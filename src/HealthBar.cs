/*
 * The bar over a unit that shows its health: Bar's fill follows Character.Data.CurrentHealth over
 * Health. HealthBarOffset is where the bar (and the effects shown over the unit) sit relative to
 * the unit; HideHeathBar hides the bar until the unit is next seen damaged.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Vector3 HealthBarOffset;

    public Image Bar;

    private void Update()
    {
        var character = GetComponent<Character>();
        if (character.Data.Health > 0)
        {
            Bar.fillAmount = character.Data.CurrentHealth / character.Data.Health;
            if (Bar.fillAmount < 1f) Bar.gameObject.SetActive(true);
        }
    }

    public void HideHeathBar()
    {
        Bar.gameObject.SetActive(false);
    }
}
