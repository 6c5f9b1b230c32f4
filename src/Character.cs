/*
 * Holds one tracked character: its object, name label, sprite child, display name, events and
 * speed values, and the clones made from it.
 */
using UnityEngine;

namespace Fendavia.ModMenuCore
{
    public class Character
    {
        public GameObject character;
        public TextMesh gpsText;
        public GameObject characterMesh;
        public string name;

        public bool events = true;
        public float speed = 1;

        public System.Collections.Generic.List<Clone> clones = new System.Collections.Generic.List<Clone>();
    }
}
