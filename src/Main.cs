using UnityEngine;

// This is the main hub of this library, it stores the instance of the core and counts where the menu was closed last (and its scroll positions)
namespace Fendavia.ModMenuCore
{
    public class Main
    {
        public static ModMenuBase modMenu;

        public static bool menuOpen;

        /// <summary>
        /// Restores the closed menu, menu 0, no help, top scroll positions and the default teleport
        /// direction.
        /// </summary>
        public static void ResetCore()
        {
            menuOpen = false;
            SubMenu.subMenu = 0;
            SubMenu.storedSubMenu = 0;
            SubMenu.helpId = 0;

            SubMenu.mainScrollPos = Vector2.zero;
            SubMenu.subScrollPos = Vector2.zero;

            Entity.switchDirection = false;
        }
    }
}
