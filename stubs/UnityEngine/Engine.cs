// Stand-in for the Unity engine's services: time, input, logging, settings and the device calls,
// each of which writes one line saying what a device would have done (not Unity itself).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        internal static float time;
        /// <summary>
        /// Each frame counts as Player.frameLength times timeScale, where Unity measures the real
        /// length of the last frame.
        /// </summary>
        public static float deltaTime { get { return Player.frameLength * timeScale; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Draws nothing, where Unity shows the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here, while Unity reports the real window or device size.
        /// </summary>
        public const int width = 1080;
        public const int height = 1920;
    }

    public enum TouchPhase { Stationary, Moved }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount { get { return Player.touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return Player.touches[index];
        }

        public static float GetAxis(string axisName)
        {
            return axisName == "Mouse X" ? Player.mouseX : axisName == "Mouse Y" ? Player.mouseY : 0;
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor, ambientLight;
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName; }
        }

        // Writes a blank placeholder file.
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new byte[0]);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Application: open " + url);
        }
    }

    public static class GUI
    {
        // True once after the player pressed the button with this label.
        public static bool Button(Rect position, string text)
        {
            return Player.pressed.Remove(text);
        }
    }

    // Values kept in a file under Application.persistentDataPath.
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;
        private static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1])) : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Rewrites the file on every SetInt, where Unity holds values in memory until
            // PlayerPrefs.Save or quit.
            File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, int>();
            File.Delete(file);
        }
    }

    public static class Social
    {
        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Social: show the leaderboard");
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
