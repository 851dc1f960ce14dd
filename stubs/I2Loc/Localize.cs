// Stand-in for I2 Localization's Localize component: the term it is set to shows as the text of
// the Text on its object (there are no translation tables here).
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        public void SetTerm(string primary) => SetTerm(primary, null);
        public void SetTerm(string primary, string secondary)
        {
            var text = GetComponent<Text>();
            if (text != null) text.text = primary;
        }
    }
}
