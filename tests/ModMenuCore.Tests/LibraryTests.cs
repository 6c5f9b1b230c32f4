using System;
using System.Collections.Generic;
using Fendavia;
using Fendavia.ModMenuCore;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// The code keeps its state in statics
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ModMenuCore.Tests
{
    public class LibraryTests
    {
        // Draws what a test hands it, each frame
        private class Drawer : MonoBehaviour
        {
            /// <summary>
            /// Static, so Draw simply replaces it, and each Drawer instance runs whichever callback
            /// was set last.
            /// </summary>
            public static Action draw;

            public void OnGUI()
            {
                draw();
            }
        }

        /// <summary>
        /// xUnit builds a new instance for every test, so both resets run before each one.
        /// </summary>
        public LibraryTests()
        {
            Engine.Reset();
            Main.ResetCore();
        }

        /// <summary>
        /// The position is set before parenting. The child objects in these tests are all placed at
        /// the origin.
        /// </summary>
        private static GameObject Placed(string name, float x, float y, float z, Transform parent = null)
        {
            GameObject placed = new GameObject(name);
            placed.transform.position = new Vector3(x, y, z);
            placed.transform.SetParent(parent);
            return placed;
        }

        /// <summary>
        /// The callback is set before the component exists, and one frame is drawn so that the
        /// controls are already on screen for the first click or key.
        /// </summary>
        private static void Draw(Action draw)
        {
            Drawer.draw = draw;
            new GameObject("GUI").AddComponent<Drawer>();
            Engine.Frame();
        }

        [Fact]
        public void TeleportKeepsOwnHeightFollowsTheDirectionAndWarpsTheAgentWithTheTransform()
        {
            Transform player = Placed("Player", 0, 1, 0).transform;
            Transform target = Placed("Target", 5, 3, 7).transform;
            Entity.Teleport(player, target);
            Assert.Equal(new Vector3(5, 1, 7), player.position);
            Entity.Teleport(player, target, true, true);
            Assert.Equal(new Vector3(5, 3, 7), player.position);

            player.position = new Vector3(0, 1, 0);
            // With an agent present, the move must also reach the agent. The stub's Warp just sets
            // transform.position, so the assertion checks either path.
            player.gameObject.AddComponent<NavMeshAgent>();
            Entity.Teleport(player, target, new Vector3(0, 2, 0));
            Assert.Equal(new Vector3(5, 3, 7), player.position);

            // Switched, the target comes to the player; a fixed point never switches
            Entity.switchDirection = true;
            // The player now stands at (5, 3, 7), so the target goes there plus the offset (1, 0,
            // 0), giving (6, 3, 7).
            Entity.Teleport(player, target, new Vector3(1, 0, 0));
            Assert.Equal(new Vector3(6, 3, 7), target.position);
            // Even with switchDirection still true, the player moves, keeping its height 3 rather
            // than the point's 9.
            Entity.Teleport(player, new Vector3(40, 9, 0));
            Assert.Equal(new Vector3(40, 3, 0), player.position);
        }

        [Fact]
        public void CharactersAreAddedOverwrittenAndClonedWithTheirLabels()
        {
            List<Character> characters = new List<Character>();
            GameObject teacher = Placed("Teacher", 10, 1, 5);
            Placed("TeacherSprite", 0, 0, 0, teacher.transform);
            Placed("BackSprite", 0, 0, 0, teacher.transform);
            Placed("HatSprite", 0, 0, 0, Placed("Hat", 0, 0, 0, teacher.transform).transform);
            Entity.AddCharacter(ref characters, teacher, new Vector3(0, 2, 0));
            // A null object adds nothing, so the list keeps its single entry.
            Entity.AddCharacter(ref characters, null, new Vector3(0, 2, 0));

            Character character = Assert.Single(characters);
            // Of the children TeacherSprite and BackSprite and the grandchild HatSprite,
            // BackSprite is the one expected as the mesh.
            Assert.Equal("BackSprite", character.characterMesh.name);
            Assert.Equal("Teacher", character.gpsText.text);
            Assert.False(character.gpsText.gameObject.activeSelf);
            // The label starts hidden at the object's (10, 1, 5) plus the offset (0, 2, 0).
            Assert.Equal(new Vector3(10, 3, 5), character.gpsText.transform.position);

            Entity.CloneCharacter(ref character.clones, character);
            Clone clone = Assert.Single(character.clones);
            Assert.Equal("Teacher", clone.character.name);
            Assert.Equal("Teacher (Clone)", clone.name);
            Assert.Equal("Teacher (Clone)", clone.gpsText.text);
            // Only the clone's label carries the "(Clone)" suffix. The original's label keeps its
            // text.
            Assert.Equal("Teacher", character.gpsText.text);

            GameObject other = Placed("Other", 1, 1, 1);
            Entity.OverwriteCharacter(ref characters, 0, other, new Vector3(0, 0, 0), "Renamed");
            // The test still holds the Character it got before the overwrite, so
            // OverwriteCharacter must change that entry in place. Other has no children, so the
            // mesh becomes null.
            Assert.Same(other, character.character);
            Assert.Equal("Renamed", character.name);
            Assert.Null(character.characterMesh);
            Assert.Equal("Renamed", character.gpsText.text);
        }

        [Fact]
        public void LabelFollowsItsObjectUnlessStatic()
        {
            GameObject teacher = Placed("Teacher", 10, 1, 5);
            TextMesh following = DefaultComponents.GPSText(teacher, new Vector3(0, 2, 0));
            TextMesh fixedLabel = DefaultComponents.GPSText(teacher, new Vector3(0, 2, 0), "Here", true);
            // No frame runs between this move and the asserts, so the following label must track
            // its object without a per-frame update.
            teacher.transform.position = new Vector3(0, 1, 0);
            Assert.Equal(new Vector3(0, 3, 0), following.transform.position);
            Assert.Equal(new Vector3(10, 3, 5), fixedLabel.transform.position);
            Assert.Equal("Here", fixedLabel.text);
        }

        [Fact]
        public void ValueEditorTakesANumberKeepsTheValueOnATypoAndLeavesATrailingPoint()
        {
            float value = 1;
            // Clearing slot 0 makes the editor start from the passed value "1" rather than from
            // text left by an earlier test.
            DefaultComponents.valueStorer[0] = null;
            Draw(() => value = MenuGUI.ValueEditor(0, "Speed", value.ToString(), 0, true, 17));
            // This click focuses the field. Backspace then removes the "1", and typing '2' yields
            // 2.
            Engine.Click(220, 10);
            Engine.Key(KeyCode.Backspace);
            Engine.Type('2');
            Assert.Equal(2, value);
            Engine.Type('x');
            Engine.Frame();
            Assert.Equal(2, value);
            Assert.Equal("2", DefaultComponents.valueStorer[0]);
            Engine.Type('.');
            Engine.Frame();
            // The stored text keeps "2." while the value stays 2, so typing can go on after the
            // point.
            Assert.Equal("2.", DefaultComponents.valueStorer[0]);

            // A zero after the point and a leading minus stay while the number is typed
            Engine.Type('0');
            Engine.Type('5');
            Assert.Equal(2.05f, value);
            Engine.Key(KeyCode.Backspace);
            Engine.Key(KeyCode.Backspace);
            Engine.Key(KeyCode.Backspace);
            // Four backspaces clear all of "2.05" before the minus is typed.
            Engine.Key(KeyCode.Backspace);
            Engine.Type('-');
            Engine.Type('3');
            Assert.Equal(-3, value);
        }

        [Fact]
        public void HelpButtonRemembersTheMenuItCameFrom()
        {
            SubMenu.subMenu = 3;
            Draw(() => MenuGUI.Button(0, 0, "Row", true, 24));
            // Clicking "?" at (280, 10) opens help (subMenu -1) for the row's id 24 and remembers
            // menu 3.
            Engine.Click(280, 10);
            Assert.Equal(-1, SubMenu.subMenu);
            Assert.Equal(24, SubMenu.helpId);
            // A second click while help already shows must leave the stored menu at 3 instead of
            // saving -1.
            Engine.Click(280, 10);
            Assert.Equal(3, SubMenu.storedSubMenu);
        }

        [Fact]
        public void ScenesListsEachNameAndLoadsTheChosenOne()
        {
            // The first path's folder and extension are expected to be dropped, so the list shows
            // "Menu" and "Level".
            Engine.scenePaths.AddRange(new[] { "Assets/Scenes/Menu.unity", "Level.unity" });
            string built = null;
            Engine.sceneBuilder = name => built = name;
            GameObject old = Placed("Old", 0, 0, 0);
            Main.menuOpen = true;
            Time.timeScale = 0;
            Draw(MenuGUI.GenerateList.Scenes);
            Assert.True(Engine.Click("Menu"));
            Assert.Equal("Menu", built);
            // The stub's LoadScene destroys root objects not kept across loads, so the destroyed
            // "Old" tests false.
            Assert.False(old);
            Assert.False(Main.menuOpen);
            // The menu set timeScale to 0 while open. Loading a scene closes the menu and restores
            // 1.
            Assert.Equal(1, Time.timeScale);
            Assert.Contains(Engine.drawn, c => c.text == "Level");
        }

        [Fact]
        public void ClampFixerClampsAnglesAcrossZero()
        {
            // The range 275 to 85 wraps through 0, so 350 and 40 both lie inside it and are kept.
            Assert.Equal(350, ModMenuAdditional.ClampFixer(350, 275, 85));
            Assert.Equal(40, ModMenuAdditional.ClampFixer(40, 275, 85));
            Assert.Equal(60, ModMenuAdditional.ClampFixer(80, 275, 60));
            // 280 is 20 below the minimum 300 but 195 above the maximum 85, so it goes to 300.
            Assert.Equal(300, ModMenuAdditional.ClampFixer(280, 300, 85));
        }

        [Fact]
        public void ColorGeneratorFillsEveryPixel()
        {
            Color red = new Color(1, 0, 0);
            Texture2D texture = Other.ColorGenerator(3, 2, red);
            Assert.Equal(3, texture.width);
            Assert.Equal(red, texture.GetPixel(0, 0));
            // (2, 1) is the last pixel, index 1 × 3 + 2 = 5 in the stub's row-by-row array.
            Assert.Equal(red, texture.GetPixel(2, 1));
        }

        [Fact]
        public void FindIncludingInactiveFindsHiddenObjects()
        {
            GameObject hidden = Placed("Janitor", 0, 0, 0);
            hidden.SetActive(false);
            Assert.Same(hidden, Other.FindIncludingInactive("Janitor"));
            Assert.Null(Other.FindIncludingInactive("Nobody"));
        }
    }
}
