/*
 * Holds the title and tooltip text for every menu and help entry, plus a helper that limits an
 * angle given on the 0 to 360 scale. The table is static but filled by the instance constructor,
 * so it stays null until a ModMenuAdditional is constructed, and each construction replaces it.
 * ClampFixer works on its own: it moves angles near 0 onto a signed scale, clamps them, moves them
 * back and pushes results out of the middle band.
 */
using Fendavia.ModMenuCore;
using UnityEngine;

namespace Fendavia
{
    public class ModMenuAdditional : MonoBehaviour
    {
        /// <summary>
        /// The row index picks the entry; column 0 is the title and column 1 the tooltip. Rows are
        /// counted by position: 0 is the placeholder, 1 to 7 the main menus, 8 to 15 empty strings,
        /// 16 to 33 the help entries from Character Behaviour to 10 Jumps, and 34 to 42 the value
        /// entries from Cooldown to Player Max Stamina, so GetLength(0) is 43.
        /// </summary>
        public static string[,] menuItems;

        // Names and Tooltips for each menu
        public ModMenuAdditional()
        {
            // A rectangular initializer needs exactly two strings in every row; adding or removing
            // a row shifts the index of every row after it, so any index used to look up this
            // table must shift with it.
            menuItems = new string[,]
            {
                // Main Menu #0 (Test)
                {"This menu doesn't exist.", "This message should never appear, if it does then please blame Quentin."},

                // Main Menu #1-7
                {
                    "Character Modifier",
                    "The Character Modifier-Menu is the place, where you can edit the behaviour, style, size and more of NPCs."
                },
                {
                    "Item Editor",
                    "The Item Editor-Menu is the place, where you can edit your Inventory and various item values."
                },
                {
                    "Teleporter",
                    "The Teleporter-Menu is the place, where you can either teleport yourself to Characters, Notebooks and Exits or teleport Characters and Notebooks to you."
                },
                {
                    "Player Modifier",
                    "The Player Modifier-Menu is the place, where you can edit values that apply to the player, like movement speed, noclip and others."
                },
                {
                    "Camera Menu",
                    "The Camera-Menu is the place, where you can add and activate additional cameras."
                },
                {
                    "Scene Manager",
                    "The Scene Manager-Menu allows you to load a different level at any time."
                },
                {
                    "Additional Options",
                    "The Additional Options-Menu is the place, where uncategorized options like the answer to everything and GPS go."
                },
                // Sub Menu #8-15
                {"", ""},
                {"", ""},
                {"", ""},
                {"", ""},
                {"", ""},
                {"", ""},
                {"", ""},
                {"", ""},

                // Help-Menu #16-44
                {
                    "Character Behaviour",
                    "The Character Behaviour-Modifier allows you to change whether or not the NPCs react to the player and the player's actions."
                },
                {
                    "Character Movement-Speed",
                    "The Character Movement-Speed-Modifier allows you to change the movement-speed of the NPCs."
                },
                {
                    "Character Cloner",
                    "The Character-Cloner allows you to create and delete clones of characters."
                },
                {
                    "Character Enabler/Disabler",
                    "The Character Enabler/Disabler allows you to Enable and Disable each NPC."
                },
                {
                    "Edit Inventory Slots",
                    "The Inventory-Slot-Editor allows you to edit the items that you currently have in your inventory."
                },
                {
                    "Edit Item-Values",
                    "The Item-Value-Editor allows you to change item-specific values like the life-span and velocity of BSODA."
                },
                {
                    "Infinite Items",
                    "The Infinite Items-Modifier allows you to use any item, without losing it from your inventory afterwards."
                },
                {
                    "Character Teleport",
                    "The Character Teleporter allows you to either teleport NPCs to yourself or teleport yourself to NPCs."
                },
                {
                    "Notebook Teleporter",
                    "The Notebook Teleporter allows you to either teleport Notebooks to yourself or yourself to Notebooks."
                },
                {
                    "Exit Teleporter",
                    "The Exit Teleporter allows you to teleport yourself to each exit."
                },
                {
                    "Infinite Stamina",
                    "The Infinite Stamina-Modifier allows you to run forever, without using Stamina"
                },
                {
                    "Noclip",
                    "The Noclip-Modifier allows you to walk through any walls."
                },
                {
                    "Full 3D-Camera Movement",
                    "The Full 3D-Camera Movement-Modifier allows you to rotate your camera in every direction."
                },
                {
                    "Player Movement-Speed",
                    "The Player Movement-Speed-Modifier allows you to change the movement-speed of yourself."
                },
                {
                    "Entity GPS",
                    "The Entity-GPS allows you to see the position of NPCs through the walls."
                },
                {
                    "42",
                    "The '42'-Modifier allows you to answer every single question with the number '42'. This also includes the \"Impossible Question\""
                },
                {
                    "Character-Distance Meter",
                    "The Character-Distance Meter allows you to see the exact distance between you and an NPC.\n\n\nIMPORTANT: This feature requires the 'Entity GPS' to be active!"
                },
                {
                    "10 Jumps",
                    "Playtime's '10 Jumps'-Modifier allows you to jump 5 additional times on Playtime's jump rope."
                },

                // Additional if-menu #45-53
                {
                    "Cooldown",
                    "The Cooldown-Modifier allows you to change whether or not a character reactivates immediately after being deactivated."
                },
                {
                    "Player-Stamina Multiplier",
                    "The Zesty bar's Player Stamina Multiplier defines how much stamina you'll get when eating a Zesty bar."
                },
                {
                    "Lock time",
                    "The Yellow Door-Lock's Lock time defines the amount of time (in seconds) a door will be locked when the lock is on it."
                },
                {
                    "Velocity",
                    "The BSODA's Velocity-Modifier allows you to change how fast a BSODA moves forward."
                },
                {
                    "Life span",
                    "The Life span-Modifier allows you to change how long a BSODA will present in the world, until it disappears."
                },
                {
                    "Anti-Hearing Time",
                    "The Anti-Hearing Time-Modifier allows you to change how long Baldi will not be able to hear things, when the tape is being played."
                },
                {
                    "Alarm Timer",
                    "The Alarm Timer-Modifier allows you to change in how many seconds the Alarm of the Alarm clock goes off."
                },
                {
                    "Character-Size",
                    "The Character-Size modifier allows you to change the size of each NPC."
                },
                {
                    "Player Max Stamina",
                    "The Player Max Stamina modifier allows you to set your maximum amount of Stamina you can receive."
                }
            };
        }

        /// <summary>
        /// Returns the array itself, not a copy, so writes through it change the shared table; it
        /// is null before the first construction.
        /// </summary>
        public static string[,] MenuItem
        {
            get { return menuItems; }
        }

        /// <summary>
        /// Expects angle, min and max on the 0 to 360 scale. Worked case: ClampFixer(300, 280, 80)
        /// turns angle into -60 and min into -80, leaves max at 80, clamps to -60, adds 360 and
        /// returns 300.
        /// </summary>
        public static float ClampFixer(float angle, float min, float max)
        {
            // Only angles within 90 degrees of 0 move to the signed scale, and min and max are
            // converted only inside this branch, so for angles from 90 to 270 the bounds are used
            // exactly as passed.
            if (angle < 90 || angle > 270)
            {
                // converting the angle and the clamp parameters so they are from -180 to 180
                if (angle > 180) angle -= 360;
                // Each bound is converted on its own: a bound of 350 becomes -10, while a bound of
                // exactly 180 stays 180.
                if (max > 180) max -= 360;
                if (min > 180) min -= 360;
            }
            // Angles above 100, or below min, are replaced by min before clamping. For example,
            // ClampFixer(180, -80, 80) skips the branch above, sets angle to -80, keeps -80
            // through the clamp and returns 280.
            if (angle < min || angle > 100)
            {
                angle = min;
            }

            // clamping the angle 
            angle = Mathf.Clamp(angle, min, max);

            // convert back to 0-360
            if (angle < 0) angle += 360;
            
            // Results strictly between 85 and 275 become 275. For example, ClampFixer(95, -80,
            // 100) skips the first branch, clamps to 95 and returns 275, so a returned value never
            // lies strictly inside that band.
            if (angle < 275 && angle > 85)
            {
                angle = 275;
            }

            return angle;
        }
    }
}
