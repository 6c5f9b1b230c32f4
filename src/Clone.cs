/*
 * Holds one instantiated copy of a character, its label and name.
 */
using UnityEngine;

namespace Fendavia.ModMenuCore
{
    public class Clone
    {
        public GameObject character;
        public TextMesh gpsText;
        public string name;
    }
}
