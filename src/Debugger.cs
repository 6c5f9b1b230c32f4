using System.IO;
using UnityEngine;

// This class prints all Debug-Messages into "output_log.txt" and can be actived via the ModMenuBase
namespace Fendavia.ModMenuCore
{
    public class Debugger : MonoBehaviour
    {
        public StreamWriter sw;

        public void Start()
        {
            //enable the debugger (send debug to file)
            Application.RegisterLogCallback(LogHandler);
            
            // The relative path resolves against the process working directory.
            this.sw = new StreamWriter("output_log.txt");
        }

        /// <summary>
        /// Only the message is written; the stack trace and log type are dropped.
        /// </summary>
        public void LogHandler(string message, string stacktrace, LogType type)
        {
            this.sw.WriteLine(message);
            // Flushed at once, so each message is in the file as soon as it is logged.
            this.sw.Flush();
        }

        /// <summary>
        /// FindObjectsOfType returns active objects only. Their names reach the file through
        /// LogHandler once Start has run.
        /// </summary>
        public void LogAllObjectsInScene()
        {
            GameObject[] objects = FindObjectsOfType<GameObject>();
            foreach (GameObject obj in objects)
            {
                Debug.Log(obj.name);
            }
        }
    }
}
