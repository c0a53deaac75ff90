// Stand-in for Blackfire Studio's Frost camera effect (BlackfireStudio.Frost): not its code. Nothing
// is drawn; it holds how much of the screen the frost covers.
using UnityEngine;

namespace BlackfireStudio
{
    public class Frost : MonoBehaviour
    {
        /// <summary>How much of the screen is frozen, 0 to 1.</summary>
        public float coverage;
    }
}
