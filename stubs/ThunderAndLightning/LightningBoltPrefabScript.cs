// Stand-in for DigitalRuby.ThunderAndLightning's LightningBoltPrefabScript, a renderer of a
// lightning bolt: nothing is drawn; it keeps the bolt's source and destination objects.
using UnityEngine;

namespace DigitalRuby.ThunderAndLightning
{
    public class LightningBoltPrefabScript : MonoBehaviour
    {
        public GameObject Source;
        public GameObject Destination;
    }
}
