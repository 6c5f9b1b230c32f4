/*
 * Helpers that build a single-colour texture and find a game object by its exact name, including
 * inactive ones.
 */
using UnityEngine;

namespace Fendavia.ModMenuCore
{
    public class Other
    {
        public static Texture2D ColorGenerator(int width, int height, Color col)
        {
            // The texture gets width times height pixels, all set to col, and Apply then uploads
            // the pixels so the texture can be drawn.
            Color[] pix = new Color[width * height];
            for (int i = 0; i < pix.Length; ++i)
            {
                pix[i] = col;
            }
            Texture2D result = new Texture2D(width, height);
            result.SetPixels(pix);
            result.Apply();

            return result;
        }

        /// <summary>
        /// Returns the first object with exactly this name in the order
        /// Resources.FindObjectsOfTypeAll gives them, or null if none matches.
        /// </summary>
        public static GameObject FindIncludingInactive(string name)
        {
            foreach (GameObject go in Resources.FindObjectsOfTypeAll<GameObject>())
            {
                if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
