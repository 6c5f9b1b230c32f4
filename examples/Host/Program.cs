// The game's part for the example, through the stand-in of the Unity engine: it builds a small
// scene, adds the mod's component once and runs frames from commands typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using Fendavia;
using UnityEngine;
using UnityEngine.AI;

string currentScene = null;
// The engine's list of build scenes. The sceneBuilder set below receives a scene's name and
// rebuilds its objects.
Engine.scenePaths.Add("Assets/Scenes/School.unity");
Engine.scenePaths.Add("Assets/Scenes/Playground.unity");
Engine.sceneBuilder = BuildScene;
// The first scene is built directly, before the mod exists, so Start can find its objects.
BuildScene("School");

// Added after the scene exists, and its fields are set before any frame runs. Its Start runs only
// in the first Engine.Frame, and that is where these names are looked up.
ModMenuBase mod = new GameObject("Mod Menu").AddComponent<ModMenuBase>();
mod.characterNames = new[] { "Teacher", "Janitor" };
mod.notebookNames = new[] { "Notebook 1", "Notebook 2" };
mod.exits = new[] { new Vector3(0, 1, 40), new Vector3(40, 1, 0) };
// With "debug" on the command line, Start also adds the Debugger, and the GPS page shows its "Log
// all objects" button.
mod.debug = args.Contains("debug");

string line;
while ((line = Console.ReadLine()) != null)
{
    // Splits into the command and the rest, spaces kept. "click Entity GPS: Off" gives "click" and
    // "Entity GPS: Off". An empty line gives one empty word, which matches no command.
    string[] words = line.Trim().Split(' ', 2);
    if (words[0] == "scene")
    {
        // Prints the objects without running a frame.
        PrintScene();
    }
    else if (Run(words[0], words.Length > 1 ? words[1] : "") == false)
    {
        Console.WriteLine("not a command: " + line);
    }
    else
    {
        // The command has run its own frames with its input. This extra frame, with no input,
        // draws the menu in its new state, so drawn lists only the controls of that frame.
        Engine.Frame();
        foreach (Engine.Control control in Engine.drawn)
        {
            // One line per control: kind, x, y, width, height and text. Newlines are escaped so
            // each text stays on one line, and the invariant culture writes decimals with dots.
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5}", control.kind, control.rect.x, control.rect.y, control.rect.width, control.rect.height, control.text?.Replace("\n", "\\n")));
        }
    }
}

// Runs the frames of one command; false when the line is none
static bool Run(string command, string rest)
{
    string[] point = rest.Split(' ');
    if (command == "key" && Enum.TryParse(rest, out KeyCode key))
    {
        Engine.Key(key);
        return true;
    }
    // "click 150 40" clicks that screen point. Two numbers are tried before the text form below.
    if (command == "click" && point.Length == 2 && float.TryParse(point[0], CultureInfo.InvariantCulture, out float x) && float.TryParse(point[1], CultureInfo.InvariantCulture, out float y))
    {
        Engine.Click(x, y);
        return true;
    }
    if (command == "type" && rest != "")
    {
        // Each character is its own KeyDown frame, so "type 2.5" runs three frames.
        foreach (char character in rest)
        {
            Engine.Type(character);
        }
        return true;
    }
    // "click Create clone" clicks the middle of the last drawn control with exactly that text.
    // With none, the line is reported as not a command.
    return command == "click" && Engine.Click(rest);
}

// Builds the scene of that name; both scenes hold the same objects
void BuildScene(string sceneName)
{
    // Kept for PrintScene's first line.
    currentScene = sceneName;
    GameObject camera = new GameObject("Main Camera");
    camera.AddComponent<Camera>();
    camera.transform.position = new Vector3(0, 2, -10);
    camera.transform.rotation = new Quaternion(0, 0.70710677f, 0, 0.70710677f);
    new GameObject("Player").transform.position = new Vector3(0, 1, 0);
    AddCharacter("Teacher", new Vector3(10, 1, 5), "TeacherSprite", 3.5f);
    // The Janitor starts inactive, so the mod's lookups must include inactive objects.
    AddCharacter("Janitor", new Vector3(-8, 1, 12), "Sprite", 2).SetActive(false);
    new GameObject("Notebook 1").transform.position = new Vector3(4, 1, 20);
    new GameObject("Notebook 2").transform.position = new Vector3(-15, 1, -3);
    Debug.Log("Loaded scene " + sceneName);
}

static GameObject AddCharacter(string name, Vector3 position, string spriteName, float speed)
{
    GameObject character = new GameObject(name);
    character.transform.position = position;
    GameObject sprite = new GameObject(spriteName);
    sprite.transform.position = position;
    sprite.transform.SetParent(character.transform);
    character.AddComponent<NavMeshAgent>().speed = speed;
    return character;
}

// One line per object: name, active or not, world position, label text, agent speed and state
void PrintScene()
{
    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "scene {0}, time scale {1}", currentScene, Time.timeScale));
    // Includes inactive objects and components, so the inactive Janitor is still listed.
    foreach (GameObject gameObject in Resources.FindObjectsOfTypeAll<GameObject>())
    {
        TextMesh label = gameObject.GetComponent<TextMesh>();
        NavMeshAgent agent = gameObject.GetComponent<NavMeshAgent>();
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}{3}{4}", gameObject.name, gameObject.activeSelf ? "active" : "inactive", gameObject.transform.position,
            label ? ", label " + label.text : "", agent ? string.Format(CultureInfo.InvariantCulture, ", agent speed {0}, stopped {1}", agent.speed, agent.isStopped) : ""));
    }
}
