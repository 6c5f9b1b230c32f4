using UnityEngine;

namespace Fendavia.ModMenuCore
{
    /// <summary>
    /// Turns its object, a floating label, to face the main camera each frame, so it stays
    /// readable.
    /// </summary>
    public class Billboard : MonoBehaviour
    {
        public void Update()
        {
            Camera camera = Camera.main;
            if (camera)
            {
                transform.rotation = camera.transform.rotation;
            }
        }
    }
}
