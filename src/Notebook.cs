using UnityEngine;

namespace Fendavia.ModMenuCore
{
    public class Notebook
    {
        // Holds the notebook object, whether it was collected and whether it was moved by the player
        public GameObject notebook;
        /// <summary>
        /// Both flags start false for every new entry.
        /// </summary>
        public bool collected = false;
        public bool moved = false;
    }
}
