using System.Collections.Generic;
using UnityEngine;

// ReSharper disable InconsistentNaming
namespace Fendavia.ModMenuCore
{
    public class MenuGUI
    {
        #region Variables for button colors
        public static Texture2D black;
        public static Texture2D white;
        public static Texture2D hover;
        public static Texture2D click;
        #endregion


        /// <summary>
        /// helpId -1 means no "?" button. The main button then widens from 270 to 295 to fill the
        /// 25 px the "?" would take.
        /// </summary>
        public static bool Button(float posX, float posY, string text, bool subMenu = false, int helpId = -1)
        {
            float buttonWidth = 270;
            float dotsPos = 253;
            // Default-Button for the menues
            if (helpId != -1)
            {
                if (GUI.Button(new Rect(posX + 275, posY, 20, 20), "?"))
                {
                    // The current menu is remembered unless help is already open, so nested help
                    // clicks don't overwrite the menu to return to.
                    if (SubMenu.subMenu != -1)
                    {
                        SubMenu.storedSubMenu = SubMenu.subMenu;
                    }
                    SubMenu.subMenu = -1;
                    SubMenu.helpId = helpId;
                }
            }
            else
            {
                buttonWidth = 295;
                dotsPos = 278;
            }

            bool isButton = GUI.Button(new Rect(posX, posY, buttonWidth, 20), text);
            
            // Print "..." at the end to let the player know that the button opens a submenu
            if (subMenu)
            {
                // The dots sit 17 px before the button's right edge: 253 of 270, or 278 of 295.
                GUI.Label(new Rect(posX + dotsPos, posY, 12, 20), "<color=#000000ff>...</color>");
            }
            return isButton;

        }

        /// <summary>
        /// The id selects the valueStorer slot and must be unique per field among 0-9. When the
        /// typed text does not parse, orgVal is returned, so orgVal itself must parse.
        /// </summary>
        public static float ValueEditor(float posY, string text, string orgVal, int id, bool multiplier = false, int helpId = -1)
        {
            // Sets the focus away from the last text field if tabulator was being pressed
            // Otherwise the programm would find an error
            if ((Event.current.keyCode == KeyCode.Tab) || (Event.current.character == '\t'))
            {
                // "Main" is the control name set in CreateMainMenu.
                GUI.FocusControl("Main");
            }

            // Initialising a valueStorer
            if (DefaultComponents.valueStorer[id] != null)
            {
                // Text that differs from orgVal is replaced by it, except when it is empty, a lone
                // '-', ends with '.' or reads as orgVal's number. This lets a partly typed number
                // such as "2.", "-" or "2.0" stay in the field.
                if (DefaultComponents.valueStorer[id] != orgVal)
                {
                    if (DefaultComponents.valueStorer[id] != "" && DefaultComponents.valueStorer[id] != "-")
                    {
                        float typed;
                        if (DefaultComponents.valueStorer[id][DefaultComponents.valueStorer[id].Length - 1].ToString() != "." && (float.TryParse(DefaultComponents.valueStorer[id], out typed) == false || typed != float.Parse(orgVal)))
                        {
                            DefaultComponents.valueStorer[id] = orgVal;
                        }
                    }
                }
            }
            else
            {
                DefaultComponents.valueStorer[id] = orgVal;
            }
            
            float multiplierPos = 203;

            // if the help Id is not "-1", then there is a help symbol, otherwise there is no symbol at all
            if (helpId != -1)
            {
                if (GUI.Button(new Rect(275, posY, 20, 20), "?"))
                {
                    if (SubMenu.subMenu != -1)
                    {
                        SubMenu.storedSubMenu = SubMenu.subMenu;
                    }
                    SubMenu.subMenu = -1;
                    SubMenu.helpId = helpId;
                }
            }
            else
            {
                // Without the "?" the x label moves from 203 to 228, and the text field always
                // starts 7 px further right.
                multiplierPos += 25;
            }

            GUI.Label(new Rect(0, posY, 265, 20), text);
            if (multiplier) { GUI.Label(new Rect(multiplierPos, posY, 265, 20), "x"); }
            DefaultComponents.valueStorer[id] = GUI.TextField(new Rect(multiplierPos + 7, posY, 60, 20), DefaultComponents.valueStorer[id]);

            try { return float.Parse(DefaultComponents.valueStorer[id]); }
            catch { }

            return float.Parse(orgVal);
        }

        // This CreateSubMenu-method creates a submenu in each Main Menu
        public static void CreateSubMenu(string menuName)
        {
            // The scroll position is reset to the top on every call.
            SubMenu.subScrollPos = Vector2.zero;
            GUI.Box(new Rect(330, 120, 315, 320), menuName);
            // This opens a scroll view, so the caller must close it with GUI.EndScrollView.
            SubMenu.subScrollPos = GUI.BeginScrollView(new Rect(335, 140, 310, 300), SubMenu.subScrollPos,
                new Rect(0, 0, 290, 300), false, true);
        }

        // This ButtonBack-method creates a back button to return to the main menu
        public static void ButtonBack(float subMenuID)
        {
            if (MenuGUI.Button(335, 415, "Go back"))
            {
                SubMenu.subMenu = subMenuID;
            }
        }

        // This CreateMainMenu-method creates the base for the main menus, where the Sub and Help Menus will also be added
        public static void CreateMainMenu(string menuName)
        {
            GUIStyle title = new GUIStyle();
            title.normal.textColor = Color.white;
            title.normal.background = Texture2D.blackTexture;

            GUI.SetNextControlName("Main");

            GUI.Box(new Rect(10, 120, 315, 320), menuName);

            // An invisible button covers the 40 px title bar, and clicking it sets subMenu to -2.
            if (GUI.Button(new Rect(10, 120, 315, 40), (string)null, title))
            {
                SubMenu.subMenu = -2;
            }

            // Like CreateSubMenu, this leaves a scroll view open for the caller to end.
            SubMenu.mainScrollPos = GUI.BeginScrollView(new Rect(15, 160, 310, 280), SubMenu.mainScrollPos,
            new Rect(0, 0, 290, 150), false, true);
        }

        public class GenerateList
        {
            // This method generates a list of all Characters and displays them in a Sub Menu
            // This is used for the Character Modifier and Character Enabler/Disabler-Menus
            public static void Characters(List<Character> characters)
            {
                
                // With an empty list only the message is shown, and no button can be selected.
                if (characters.Count == 0)
                {
                    GUI.Label(new Rect(0, 25, 265, 20), "There are no characters to edit in this scene.");
                }
                else
                {
                    GUI.Label(new Rect(0, 0, 305, 20), "Choose a Character to modify:");

                    for (int i = 0; i < characters.Count; i++)
                    {
                        if (MenuGUI.Button(0, 20 + i * 25, characters[i].name))
                        {
                            // This opens page 1.1 for the chosen character, which is identified by
                            // its index in this list.
                            SubMenu.subMenu = 1.1f;
                            SubMenu._storedID = i;
                        }
                    }
                }
            }

            // This method generates the Character Teleporter-Menu
            public static void Teleporter(List<Character> characters, Transform player)
            {
                
                if (characters.Count == 0)
                {
                    GUI.Label(new Rect(0, 25, 265, 20), "There are no characters to teleport in this scene.");
                }
                else
                {
                    for (int i = 0; i < characters.Count; i++)
                    {
                        // The label follows Entity.switchDirection, which also decides the
                        // direction inside Entity.Teleport.
                        string text = Entity.switchDirection == true ? "Teleport " + characters[i].name + " to You" : "Teleport You to " + characters[i].name;
                        if (MenuGUI.Button(0, 25 + i * 25, text))
                        {
                            Entity.Teleport(player, characters[i].character.transform);
                        }
                    }
                }
            }
            
            // This method generates the Scene Manager-Menu
            public static void Scenes()
            {
                GUI.Label(new Rect(0, 0, 305, 20), "Choose a Scene to load:");
                for (int i = 0; i < UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings; i++)
                {
                    string path = UnityEngine.SceneManagement.SceneUtility.GetScenePathByBuildIndex(i);

                    // This drops the 6-character ".unity" extension and then the folder. For
                    // example, "Assets/Scenes/Menu.unity" becomes "Menu". The slash index from the
                    // full path still applies because the slash lies before the cut. With no
                    // slash, LastIndexOf returns -1 and the name starts at 0.
                    string loadScene = path.Substring(0, path.Length - 6).Substring(path.LastIndexOf('/') + 1);

                    if (MenuGUI.Button(0, 20 + i * 25, loadScene))
                    {
                        // The menu is closed and the time scale restored to 1 before loading, so
                        // the new scene runs at normal speed.
                        Main.menuOpen = false;
                        Time.timeScale = 1.0f;
                        UnityEngine.SceneManagement.SceneManager.LoadScene(loadScene);
                    }
                }
            }
        }
    }
}
