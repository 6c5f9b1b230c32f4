using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace Fendavia.ModMenuCore
{
    public class Entity
    {
        /// <summary>
        /// When true, every teleport that uses it moves the target to the player instead of the
        /// player to the target.
        /// </summary>
        public static bool switchDirection;
        
        // These methods are used to teleport gameobjects from A to B (from = A, to = B)
        // boolean useSwitchDirection defines, whether or not the player wants to switch the direction of the teleport
        // useSwitchDirection should always be true if a player or character is involved in the teleport.
        public static void Teleport(Transform from, Transform to, bool useSwitchDirection = true, bool changeHeight = false)
        {
            // Switching directions if switchDirection is on true and useSwitchDirection is true (should normally always be true when a character or player is involved)
            if (useSwitchDirection == true && switchDirection == true)
            {
                Transform empty = from;
                from = to;
                to = empty;
            }

            // Only x and z come from the target unless changeHeight is set, so the moved object
            // keeps its own height.
            from.position = new Vector3(to.position.x, (changeHeight == true ? to.position.y : from.position.y), to.position.z);
            
            // Check if there is a NavMeshAgent-Component in the character and warp the character if there is one
            // This prevents the characters from not returning to their lane after teleporting them out of it
            if (from.gameObject.GetComponent<NavMeshAgent>())
            {
                from.gameObject.GetComponent<NavMeshAgent>().Warp(new Vector3(to.position.x, (changeHeight == true ? to.position.y : from.position.y), to.position.z));
            }
        }

        // The other Teleport method, but with insertable additional-position-vector3!
        public static void Teleport(Transform from, Transform to, Vector3 additionalPosition, bool useSwitchDirection = true, bool changeHeight = false)
        {
            if (useSwitchDirection == true && switchDirection == true)
            {
                Transform empty = from;
                from = to;
                to = empty;
            }
            // The offset is added after the height is chosen, so its y always applies. For
            // example, a target at (5,3,7) with own y 1, offset (0,2,0) and changeHeight false
            // gives (5,3,7).
            from.position = new Vector3(to.position.x, (changeHeight == true ? to.position.y : from.position.y), to.position.z) + additionalPosition;
            
            // The agent is warped to the same point as the transform.
            if (from.gameObject.GetComponent<NavMeshAgent>())
            {
                from.gameObject.GetComponent<NavMeshAgent>().Warp(from.position);
            }
        }

        // This method allows you to add a character to an imaginary list of characters
        // This allows it to access everything that this list offers
        public static void AddCharacter(ref List<Character> list, GameObject character, Vector3 gpsPos, string forceOverwriteName = null, GameObject forceOverwriteCharacterMesh = null)
        {
            if (character == null)
            {
                return;
            }
            
            // Getting the GameObject "characterMesh" based on the idea, that the Sprite of every character is called "Sprite" or contains the world "Sprite", if it is not called "Sprite" itself.
            GameObject characterMesh = null;
            // Only direct children are searched, and the last one whose name contains "Sprite"
            // wins. characterMesh stays null when none matches.
            foreach (Transform child in character.transform)
            {
                if (child.name.Contains("Sprite"))
                {
                    characterMesh = child.gameObject;
                }
            }

            Character characterComp = new Character
            {
                character = character,
                name = forceOverwriteName == null ? character.name : forceOverwriteName,
                gpsText = DefaultComponents.GPSText(character, gpsPos, forceOverwriteName),
                characterMesh = forceOverwriteCharacterMesh == null ? characterMesh : forceOverwriteCharacterMesh
            };
            
            list.Add(characterComp);
        }

        // This method allows you to overwrite a character's values in an imaginary list of characters
        // This allows it to access everything that this list offers
        public static void OverwriteCharacter(ref List<Character> list, int id, GameObject character, Vector3 gpsPos, string forceOverwriteName = null, GameObject forceOverwriteCharacterMesh = null)
        {
            
            if (character == null)
            {
                return;
            }
            
            // Getting the GameObject "characterMesh" based on the idea, that the Sprite of every character is called "Sprite" or contains the world "Sprite", if it is not called "Sprite" itself.
            GameObject characterMesh = null;
            foreach (Transform child in character.transform)
            {
                if (child.name.Contains("Sprite"))
                {
                    characterMesh = child.gameObject;
                }
            }

            list[id].character = character;
            list[id].name = forceOverwriteName == null ? character.name : forceOverwriteName;
            // Each call creates a new label, and the entry's old one is destroyed.
            if (list[id].gpsText)
            {
                Object.Destroy(list[id].gpsText.gameObject);
            }
            list[id].gpsText = DefaultComponents.GPSText(character, gpsPos, forceOverwriteName);
            list[id].characterMesh = forceOverwriteCharacterMesh == null ? characterMesh : forceOverwriteCharacterMesh;
        }

        public static void CloneCharacter(ref List<Clone> list, Character character)
        {
            Clone clone = new Clone();

            // The clone is placed at the original's position but with identity rotation.
            clone.character = Object.Instantiate(character.character, character.character.transform.position, Quaternion.identity);
            // Inactive children are included because GPS labels are created inactive. The
            // character must have a TextMesh somewhere beneath it.
            clone.gpsText = clone.character.GetComponentInChildren<TextMesh>(true);

            // The GameObject takes the plain name, while the Clone entry and its label carry the "
            // (Clone)" suffix.
            clone.character.name = character.name;
            clone.name = character.name + " (Clone)";
            clone.gpsText.text = clone.name;

            list.Add(clone);

        }

        /// <summary>
        /// Moves to a fixed point. This overload never checks switchDirection.
        /// </summary>
        public static void Teleport(Transform from, Vector3 to, bool changeHeight = false)
        {
            from.position = new Vector3(to.x, (changeHeight == true ? to.y : from.position.y), to.z);

            // Check if there is a NavMeshAgent-Component in the character and warp the character if there is one
            if (from.gameObject.GetComponent<NavMeshAgent>())
            {
                from.gameObject.GetComponent<NavMeshAgent>().Warp(new Vector3(to.x, (changeHeight == true ? to.y : from.position.y), to.z));
            }

        }
    }
}
