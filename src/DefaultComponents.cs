/*
 * Keeps the shared text buffer used while numeric fields are edited, and builds the floating name
 * labels placed on characters.
 */
using Fendavia.ModMenuCore;
using UnityEngine;

namespace Fendavia.ModMenuCore
{
    public class DefaultComponents
    {
        /// <summary>
        /// Ten slots indexed by the id that MenuGUI.ValueEditor receives, so ids run 0 to 9; a slot
        /// stays null until that editor first draws it.
        /// </summary>
        public static string[] valueStorer;

        // Initialising valueStorer, which saves the value of fields while they are being edited
        static DefaultComponents()
        {
            valueStorer = new string[10];
        }

        public static TextMesh GPSText(GameObject gpsObject, Vector3 pos, string forceOverwriteName = null, bool objectStatic = false)
        {
            GameObject GPSTextObject = new GameObject();
            GPSTextObject.name = "GPSText";
            GPSTextObject.AddComponent<Billboard>();
            TextMesh gpsText = GPSTextObject.AddComponent<TextMesh>();
            gpsText.text = forceOverwriteName == null ? gpsObject.name : forceOverwriteName;
            gpsText.anchor = TextAnchor.MiddleCenter;
            gpsText.characterSize = 0.03f;
            gpsText.fontSize = 355;
            GPSTextObject.transform.SetParent(gpsObject.transform);
            GPSTextObject.transform.localPosition = pos;
            // The label is first placed at pos relative to gpsObject; detaching keeps that world
            // position but stops it following the object.
            if (objectStatic == true)
            {
                GPSTextObject.transform.SetParent(null);
            }
            GPSTextObject.SetActive(false);

            return gpsText;
        }
    }
}
