/*
 * Starts the mod on its first frame and keeps it across scene loads. Start records itself in Main,
 * adds ModMenuAdditional (and a Debugger when debug is set), makes the menu's colour textures and
 * finds the player, characters and notebooks by name, inactive objects included. On each scene
 * load, OnSceneLoaded points those same entries at the new scene's objects of the same names.
 * Every Update applies each character's menu settings to its NavMeshAgent and shows or hides the
 * GPS labels. OnGUI opens and closes the menu with menuKey, pausing time while it is open, and
 * draws the main menu and the sub menu that SubMenu.subMenu selects.
 */
using System.Collections.Generic;
using Fendavia.ModMenuCore;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace Fendavia
{
    /// <summary>
    /// The mod's own component, the one the game adds: it sets the menu going, registers the
    /// characters and notebooks and draws the menu while it is open.
    /// </summary>
    public class ModMenuBase : MonoBehaviour
    {
        #region Set by the game
        public KeyCode menuKey = KeyCode.F1;
        public bool debug;
        public string playerName = "Player";
        /// <summary>
        /// Read only in Start. After a load, characters are found again by their registered names,
        /// so changing this array later adds or drops no one.
        /// </summary>
        public string[] characterNames = new string[0];
        public string[] notebookNames = new string[0];
        public Vector3[] exits = new Vector3[0];
        #endregion

        public List<Character> characters = new List<Character>();
        public List<Notebook> notebooks = new List<Notebook>();
        public Transform player;
        public bool gps;

        // The agents' speeds when their characters were registered or re-pointed
        private List<float> agentSpeeds = new List<float>();
        private Debugger debugger;

        // Labels float a little above their characters
        private static Vector3 gpsPos = new Vector3(0, 1.5f, 0);

        public void Start()
        {
            Main.modMenu = this;
            // Keeps this object and its component through scene loads, and with it the lists and
            // the sceneLoaded handler added at the end of Start.
            DontDestroyOnLoad(gameObject);
            Main.ResetCore();
            gameObject.AddComponent<ModMenuAdditional>();
            if (debug == true)
            {
                debugger = gameObject.AddComponent<Debugger>();
            }

            MenuGUI.black = Other.ColorGenerator(2, 2, Color.black);
            MenuGUI.white = Other.ColorGenerator(2, 2, Color.white);
            MenuGUI.hover = Other.ColorGenerator(2, 2, new Color(0.8f, 0.8f, 0.8f));
            MenuGUI.click = Other.ColorGenerator(2, 2, new Color(0.6f, 0.6f, 0.6f));

            player = Other.FindIncludingInactive(playerName).transform;
            foreach (string characterName in characterNames)
            {
                Entity.AddCharacter(ref characters, Other.FindIncludingInactive(characterName), gpsPos);
            }
            // Filled only after every character is registered, so index i here matches
            // characters[i]. A character without an agent gets 0.
            foreach (Character character in characters)
            {
                agentSpeeds.Add(AgentSpeed(character.character));
            }
            FindNotebooks();
            // Subscribed once. Since the object survives loads, the handler stays attached for
            // every later load.
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        // The new scene's objects take the place of those that the load destroyed
        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            Main.ResetCore();
            player = Other.FindIncludingInactive(playerName).transform;
            // Each registered entry keeps its place and name but takes the new scene's object. Its
            // clones are dropped because the load destroyed them. The speed is read again from the
            // fresh agent before any Update has scaled it, so the base speed does not compound.
            for (int i = 0; i < characters.Count; i++)
            {
                Entity.OverwriteCharacter(ref characters, i, Other.FindIncludingInactive(characters[i].name), gpsPos);
                characters[i].clones.Clear();
                agentSpeeds[i] = AgentSpeed(characters[i].character);
            }
            FindNotebooks();
        }

        private static float AgentSpeed(GameObject character)
        {
            NavMeshAgent agent = character.GetComponent<NavMeshAgent>();
            // A character without an agent gets 0. Update skips such characters anyway.
            return agent ? agent.speed : 0;
        }

        private void FindNotebooks()
        {
            // Cleared first, so repeated calls after loads do not duplicate entries. Names that
            // find nothing are skipped, so there can be fewer notebooks than names.
            notebooks.Clear();
            foreach (string notebookName in notebookNames)
            {
                GameObject notebook = Other.FindIncludingInactive(notebookName);
                if (notebook != null)
                {
                    notebooks.Add(new Notebook { notebook = notebook });
                }
            }
        }

        public void Update()
        {
            for (int i = 0; i < characters.Count; i++)
            {
                NavMeshAgent agent = characters[i].character.GetComponent<NavMeshAgent>();
                if (agent)
                {
                    // Set every frame, so toggling Behaviour on the character page stops or
                    // restarts the agent on the next Update.
                    agent.isStopped = characters[i].events == false;
                    // Always computed from the stored base speed, never from the agent's current
                    // speed. Repeated frames therefore give the same result rather than
                    // multiplying again.
                    agent.speed = agentSpeeds[i] * characters[i].speed;
                }
                // Clones' labels follow the same switch, which is set on the sub menu of row 7.
                characters[i].gpsText.gameObject.SetActive(gps);
                foreach (Clone clone in characters[i].clones)
                {
                    clone.gpsText.gameObject.SetActive(gps);
                }
            }
        }

        public void OnGUI()
        {
            // Handled in OnGUI because only here does Event.current carry the key press. A time
            // scale of 0 pauses the game while the menu is open.
            if (Event.current.type == EventType.KeyDown && Event.current.keyCode == menuKey)
            {
                Main.menuOpen = !Main.menuOpen;
                Time.timeScale = Main.menuOpen == true ? 0 : 1;
            }
            if (Main.menuOpen == false)
            {
                return;
            }

            // The skin is set again on every frame the menu is drawn, so the menu's textures apply
            // to every button and box it draws.
            GUI.skin.button.normal.background = MenuGUI.white;
            GUI.skin.button.hover.background = MenuGUI.hover;
            GUI.skin.button.active.background = MenuGUI.click;
            GUI.skin.button.normal.textColor = Color.black;
            GUI.skin.button.hover.textColor = Color.black;
            GUI.skin.button.active.textColor = Color.black;
            GUI.skin.box.normal.background = MenuGUI.black;

            // Rows 2, 4 and 5 need the game's own scripts, so they are not listed
            MenuGUI.CreateMainMenu("Mod Menu");
            // Rows 1, 3, 6 and 7 sit 25 units apart, at y 0, 25, 50 and 75. Each row index also
            // selects its MenuItem text.
            MainButton(0, 1);
            MainButton(25, 3);
            MainButton(50, 6);
            MainButton(75, 7);
            // Pairs with the view the main menu opened. Each Create call here is followed by
            // exactly one EndScrollView, which keeps the view stack balanced.
            GUI.EndScrollView();

            // The sub menu the back button returns to. The help page returns to the page it was
            // opened from, and the character page returns to the list of characters (1).
            float back = 0;
            if (SubMenu.subMenu == -1)
            {
                MenuGUI.CreateSubMenu(ModMenuAdditional.MenuItem[SubMenu.helpId, 0]);
                GUI.Label(new Rect(0, 0, 290, 300), ModMenuAdditional.MenuItem[SubMenu.helpId, 1]);
                back = SubMenu.storedSubMenu;
            }
            else if (SubMenu.subMenu == -2)
            {
                MenuGUI.CreateSubMenu("Information");
                GUI.Label(new Rect(0, 0, 290, 300), Information.info);
            }
            else if (SubMenu.subMenu == 1)
            {
                MenuGUI.CreateSubMenu(ModMenuAdditional.MenuItem[1, 0]);
                MenuGUI.GenerateList.Characters(characters);
            }
            else if (SubMenu.subMenu == 1.1f)
            {
                // _storedID is the index of the character chosen on the list, looked up in
                // characters.
                CharacterPage(characters[SubMenu._storedID]);
                back = 1;
            }
            else if (SubMenu.subMenu == 3)
            {
                TeleporterPage();
            }
            else if (SubMenu.subMenu == 6)
            {
                MenuGUI.CreateSubMenu(ModMenuAdditional.MenuItem[6, 0]);
                MenuGUI.GenerateList.Scenes();
            }
            else if (SubMenu.subMenu == 7)
            {
                MenuGUI.CreateSubMenu(ModMenuAdditional.MenuItem[7, 0]);
                if (MenuGUI.Button(0, 0, "Entity GPS: " + (gps == true ? "On" : "Off"), false, 30))
                {
                    gps = !gps;
                }
                if (debugger != null && MenuGUI.Button(0, 25, "Log all objects"))
                {
                    debugger.LogAllObjectsInScene();
                }
            }
            else
            {
                // Any other value, such as a row that is not listed, opens no sub menu. There is
                // no view to end and no back button is drawn.
                return;
            }
            GUI.EndScrollView();
            MenuGUI.ButtonBack(back);
        }

        // A main-menu row with its "?" and the "..." of its sub menu
        private static void MainButton(float posY, int row)
        {
            if (MenuGUI.Button(0, posY, ModMenuAdditional.MenuItem[row, 0], true, row))
            {
                SubMenu.subMenu = row;
            }
        }

        private static void CharacterPage(Character character)
        {
            MenuGUI.CreateSubMenu(character.name);
            if (MenuGUI.Button(0, 0, "Behaviour: " + (character.events == true ? "On" : "Off"), false, 16))
            {
                character.events = !character.events;
            }
            // The returned value replaces the speed factor that Update multiplies into the agent's
            // speed.
            character.speed = MenuGUI.ValueEditor(25, "Movement-Speed", character.speed.ToString(), 0, true, 17);
            if (MenuGUI.Button(0, 50, "Create clone", false, 18))
            {
                Entity.CloneCharacter(ref character.clones, character);
            }
            if (MenuGUI.Button(0, 75, "Delete clones"))
            {
                // Each clone's object is destroyed before the list is emptied, so no entry is left
                // pointing at a destroyed object.
                foreach (Clone clone in character.clones)
                {
                    Destroy(clone.character);
                }
                character.clones.Clear();
            }
            if (MenuGUI.Button(0, 100, (character.character.activeSelf == true ? "Disable " : "Enable ") + character.name, false, 19))
            {
                character.character.SetActive(!character.character.activeSelf);
            }
        }

        private void TeleporterPage()
        {
            MenuGUI.CreateSubMenu(ModMenuAdditional.MenuItem[3, 0]);
            if (MenuGUI.Button(0, 0, "Switch direction", false, 23))
            {
                Entity.switchDirection = !Entity.switchDirection;
            }
            MenuGUI.GenerateList.Teleporter(characters, player);

            // Row 0 is the direction switch, and the character list takes one row per character,
            // with at least one row. With two characters, the first notebook sits at 25 + 2 × 25 =
            // 75.
            float posY = 25 + System.Math.Max(characters.Count, 1) * 25;
            foreach (Notebook notebook in notebooks)
            {
                // A notebook that is no longer active has been collected
                if (notebook.notebook.activeInHierarchy == false)
                {
                    notebook.collected = true;
                }
                // Once set, collected stays set, so a notebook that becomes active again is still
                // not listed.
                if (notebook.collected == true)
                {
                    continue;
                }
                string notebookName = notebook.notebook.name;
                if (MenuGUI.Button(0, posY, Entity.switchDirection == true ? "Teleport " + notebookName + " to You" : "Teleport You to " + notebookName, false, 24))
                {
                    // The offset keeps the two from standing on one spot
                    Entity.Teleport(player, notebook.notebook.transform, new Vector3(0, 0, 1));
                    // Stays true once any teleport moved this notebook to the player.
                    notebook.moved = notebook.moved || Entity.switchDirection;
                }
                posY += 25;
            }
            // The exits start below the last listed notebook. With two characters and two
            // uncollected notebooks, exit 1 sits at 125 and exit 2 at 150.
            for (int i = 0; i < exits.Length; i++)
            {
                if (MenuGUI.Button(0, posY + i * 25, "Teleport You to Exit " + (i + 1), false, 25))
                {
                    // Exits always move the player, whatever Switch direction is set to.
                    Entity.Teleport(player, exits[i]);
                }
            }
        }
    }
}
