// Stand-in for the Unity engine: time, input, saved settings, logging, the web request and JSON,
// as the host (example/) or a test sets and reads them.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        B = 98
    }

    public static class Input
    {
        private static Dictionary<string, float> axes = new Dictionary<string, float>();
        private static HashSet<int> buttonsDown = new HashSet<int>();
        private static HashSet<int> buttonsUp = new HashSet<int>();
        private static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        // The host's side: an axis holds until changed; presses and releases last one frame.
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void SetMouseButton(int button, bool down) { (down ? buttonsDown : buttonsUp).Add(button); }
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        internal static void EndFrame()
        {
            buttonsDown.Clear();
            buttonsUp.Clear();
            keysDown.Clear();
        }

        internal static void Reset()
        {
            axes.Clear();
            EndFrame();
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void Save() { }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url)
        {
            // Only prints the address; Unity would open it in the browser or the app that handles
            // it.
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static List<string> lines = new List<string>();

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            lines.Add(from + " -> " + to + " " + color);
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

    // A real HTTP GET (HttpClient, so http_proxy is honoured); a coroutine that yields it waits for it.
    public class WWW : IDisposable
    {
        private byte[] bytes;
        private Task task;

        public WWW(string url)
        {
            task = Task.Run(async () =>
            {
                try
                {
                    using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                    {
                        HttpResponseMessage response = await client.GetAsync(url);
                        response.EnsureSuccessStatusCode();
                        bytes = await response.Content.ReadAsByteArrayAsync();
                    }
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
            });
        }

        internal void Wait()
        {
            task.Wait();
        }

        public string error { get; private set; }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }

        // A PNG's width and height stand in its header, big-endian, at bytes 16 and 20.
        public Texture2D texture
        {
            get
            {
                if (bytes == null || bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G')
                    return null;
                return new Texture2D(ReadInt(16), ReadInt(20));
            }
        }

        private int ReadInt(int at)
        {
            return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
        }

        // Releases the downloaded body; a texture already taken from it stays.
        public void Dispose()
        {
            bytes = null;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            // Fills public fields and properties by exact name; Unity's JsonUtility fills fields
            // only, including private fields marked SerializeField, which stay untouched here.
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
