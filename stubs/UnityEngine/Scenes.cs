// A plain stand-in of the Unity engine's navigation agent and scene loading: only what the mod
// calls, with no path finding.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed;
        public bool isStopped;

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCountInBuildSettings
        {
            get { return Engine.scenePaths.Count; }
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, has the host build the scene, then
        /// raises sceneLoaded.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject gameObject in Resources.FindObjectsOfTypeAll<GameObject>())
            {
                if (gameObject.transform.parent == null && gameObject.kept == false)
                {
                    Object.Destroy(gameObject);
                }
            }
            Engine.sceneBuilder?.Invoke(sceneName);
            sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
        }

        internal static void ClearHandlers()
        {
            sceneLoaded = null;
        }
    }

    public static class SceneUtility
    {
        public static string GetScenePathByBuildIndex(int buildIndex)
        {
            return Engine.scenePaths[buildIndex];
        }
    }
}
