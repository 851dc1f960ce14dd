// Stand-in for MagicArsenal's MagicRotation effect: once played, it turns its object about z at
// Speed degrees a second of game time.
using UnityEngine;

namespace MagicArsenal
{
    public class MagicRotation : MonoBehaviour
    {
        public float Speed = 90f;
        bool playing;

        public void Play() { playing = true; }

        void Update()
        {
            if (playing) transform.Rotate(0f, 0f, Speed * Time.deltaTime);
        }
    }
}
