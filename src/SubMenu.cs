/*
 * Static navigation state shared by the menu code; subMenu is a float, so values such as 1.1 fit.
 */
using UnityEngine;

namespace Fendavia.ModMenuCore
{
    public static class SubMenu
    {
        public static float subMenu;
        public static float storedSubMenu;
        public static int helpId;

        public static Vector2 subScrollPos;
        public static Vector2 mainScrollPos;

        public static int _storedID;
    }
}
