/*
 * Drives the mod's ModMenuBase component frame by frame, as a player would: opening the menu with
 * F1, moving between sub menus, help, the title bar, the character page, the teleporter, scene
 * loading, position labels and the object logger. The constructor resets the engine, registers one
 * scene path and makes Build the scene builder. Any load through SceneManager.LoadScene then
 * rebuilds the same small scene: a camera, a player, a teacher with an agent, a notebook and an
 * inactive janitor. The mod component is added afterwards and given the names it looks up. Helpers
 * click a control by its drawn text, then draw one more frame so the result can be checked in
 * Engine.drawn.
 */
using System.IO;
using Fendavia;
using Fendavia.ModMenuCore;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

namespace ModMenuCore.Tests
{
    // The menu as the game runs it: the mod's component in a small scene, driven frame by frame
    public class MenuTests
    {
        /// <summary>
        /// Each test gets a fresh component and reads its characters and notebooks lists directly.
        /// </summary>
        private readonly ModMenuBase mod;

        public MenuTests()
        {
            Engine.Reset();
            Engine.scenePaths.Add("Assets/Scenes/School.unity");
            Engine.sceneBuilder = Build;
            Build("School");
            mod = new GameObject("Mod Menu").AddComponent<ModMenuBase>();
            mod.characterNames = new[] { "Teacher", "Janitor" };
            mod.notebookNames = new[] { "Notebook 1" };
            mod.exits = new[] { new Vector3(0, 1, 40) };
        }

        /// <summary>
        /// The scene name is ignored, so every load builds the same objects. The camera's rotation
        /// (0, 1, 0, 0) is a half turn about y, and the label test expects labels to copy it.
        /// </summary>
        private static void Build(string sceneName)
        {
            GameObject camera = new GameObject("Main Camera");
            camera.AddComponent<Camera>();
            camera.transform.rotation = new Quaternion(0, 1, 0, 0);
            new GameObject("Player").transform.position = new Vector3(0, 1, 0);
            GameObject teacher = new GameObject("Teacher");
            teacher.transform.position = new Vector3(10, 1, 5);
            teacher.AddComponent<NavMeshAgent>().speed = 3.5f;
            new GameObject("Notebook 1").transform.position = new Vector3(4, 1, 20);
            new GameObject("Janitor").SetActive(false);
        }

        /// <summary>
        /// Searches inactive objects too, so the hidden janitor and a disabled teacher can still be
        /// found.
        /// </summary>
        private static GameObject Find(string name)
        {
            return Other.FindIncludingInactive(name);
        }

        private static void Open()
        {
            Engine.Key(KeyCode.F1);
            Engine.Frame();
        }

        // Clicks the control with that text and draws the next frame
        private static void Click(string text)
        {
            // The text goes in as the assertion message, so a failure names the control that was
            // not drawn.
            Assert.True(Engine.Click(text), text);
            Engine.Frame();
        }

        /// <summary>
        /// Only the controls in Engine.drawn count. After the menu is closed, that list is expected
        /// to be empty.
        /// </summary>
        private static bool Shows(string text)
        {
            return Engine.drawn.Exists(c => c.text == text);
        }

        [Fact]
        public void MenuKeyOpensAndClosesTheMenuAndPausesTheGame()
        {
            Open();
            Assert.True(Shows("Mod Menu"));
            Assert.Equal(0, Time.timeScale);
            // Buttons are expected to use the menu's white texture as their normal background.
            Assert.Same(MenuGUI.white, GUI.skin.button.normal.background);
            Assert.Equal(Color.white, MenuGUI.white.GetPixel(1, 1));
            Engine.Key(KeyCode.F1);
            Engine.Frame();
            Assert.Empty(Engine.drawn);
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void MainButtonOpensItsSubMenuAndBackReturns()
        {
            Open();
            Click("Scene Manager");
            Assert.True(Shows("Choose a Scene to load:"));
            Click("Go back");
            Assert.False(Shows("Choose a Scene to load:"));
        }

        [Fact]
        public void HelpShowsTheRowsTextAndBackReturnsWhereItCameFrom()
        {
            Open();
            Click("Character Modifier");
            Assert.True(Shows("Janitor"));
            Click("Teacher");
            // The "?" of the Behaviour row, the first row of the sub menu
            Engine.Click(615, 145);
            Engine.Frame();
            Assert.True(Shows(ModMenuAdditional.MenuItem[16, 1]));
            Click("Go back");
            // Going back returns to the Teacher page rather than to the main menu.
            Assert.True(Shows("Behaviour: On"));
        }

        [Fact]
        public void TitleBarShowsTheInformation()
        {
            Open();
            // (100, 130) lands on the window's title bar.
            Engine.Click(100, 130);
            Engine.Frame();
            Assert.True(Shows("Information"));
            Assert.Contains(Engine.drawn, c => c.text?.StartsWith("Using ModMenuCore") == true);
        }

        [Fact]
        public void CharacterPageChangesBehaviourSpeedClonesAndActivity()
        {
            NavMeshAgent agent = Find("Teacher").GetComponent<NavMeshAgent>();
            // Clearing slot 0 makes the speed field start fresh instead of showing text left by
            // another test.
            DefaultComponents.valueStorer[0] = null;
            Open();
            Click("Character Modifier");
            Click("Teacher");
            Click("Behaviour: On");
            Assert.True(agent.isStopped);

            Rect field = Engine.drawn.Find(c => c.kind == "TextField").rect;
            Engine.Click(field.x + 5, field.y + 5);
            Engine.Key(KeyCode.Backspace);
            Engine.Type('2');
            Engine.Frame();
            // 7 is the agent's built speed 3.5 times the typed 2. The 'x' that follows must leave
            // that speed alone.
            Assert.Equal(7, agent.speed);
            Engine.Type('x');
            Engine.Frame();
            Assert.Equal(7, agent.speed);

            Click("Create clone");
            GameObject clone = mod.characters[0].clones[0].character;
            // The clone appears at the teacher's position (10, 1, 5).
            Assert.Equal(new Vector3(10, 1, 5), clone.transform.position);
            Click("Delete clones");
            Assert.False(clone);
            Assert.Empty(mod.characters[0].clones);
            Click("Disable Teacher");
            Assert.False(Find("Teacher").activeSelf);
        }

        [Fact]
        public void TeleporterMovesYouCharactersNotebooksAndToExits()
        {
            Transform player = Find("Player").transform;
            Open();
            Click("Teleporter");
            Click("Teleport You to Teacher");
            // The player keeps its own height 1, which here matches the teacher's.
            Assert.Equal(new Vector3(10, 1, 5), player.position);
            Click("Switch direction");
            Click("Teleport Notebook 1 to You");
            // With the direction switched, the notebook moves from (4, 1, 20) to (10, 1, 6), one
            // unit along z from the player. It is then marked as moved.
            Assert.Equal(new Vector3(10, 1, 6), Find("Notebook 1").transform.position);
            Assert.True(mod.notebooks[0].moved);
            Click("Teleport You to Exit 1");
            // Exits are fixed points, so the player goes to (0, 1, 40) even while the direction is
            // switched.
            Assert.Equal(new Vector3(0, 1, 40), player.position);
            Find("Notebook 1").SetActive(false);
            Engine.Frame();
            // Once the notebook is inactive, its row is expected to disappear on the next frame.
            Assert.False(Shows("Teleport Notebook 1 to You"));
        }

        [Fact]
        public void SceneLoadRepointsTheCharacters()
        {
            GameObject old = Find("Teacher");
            Open();
            Click("Scene Manager");
            // Clicking loads the scene through the stub's LoadScene, which destroys the old
            // teacher and lets Build make a new one.
            Click("School");
            Assert.False(old);
            // The mod's first character must now point at the rebuilt Teacher, not at the
            // destroyed one.
            Assert.Same(Find("Teacher"), mod.characters[0].character);
            Assert.False(Main.menuOpen);
        }

        [Fact]
        public void EntityGpsShowsLabelsFacingTheCamera()
        {
            Open();
            Click("Additional Options");
            Click("Entity GPS: Off");
            TextMesh label = mod.characters[0].gpsText;
            Assert.True(label.gameObject.activeSelf);
            Engine.Frame();
            // After one frame, the label takes the camera's half-turn rotation.
            Assert.Equal(new Quaternion(0, 1, 0, 0), label.transform.rotation);
            Click("Entity GPS: On");
            Assert.False(label.gameObject.activeSelf);
        }

        [Fact]
        public void DebuggerWritesEveryActiveObjectToTheLog()
        {
            mod.debug = true;
            Open();
            Click("Additional Options");
            Click("Log all objects");
            // FileShare.ReadWrite lets the log be read even if the writer still holds the file
            // open.
            using (StreamReader reader = new StreamReader(new FileStream("output_log.txt", FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                string log = reader.ReadToEnd();
                Assert.Contains("Teacher\n", log);
                // Labels start inactive while position labels are off, so they are not among the
                // active objects written.
                Assert.DoesNotContain("GPSText", log);
            }
        }
    }
}
