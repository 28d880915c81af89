// Stand-in for the Unity engine, written for this project (not Unity's code): value types, the game
// clock, input, screen, saved preferences, scene loading, web requests and coroutine yields that the
// game's scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 one => new Vector2(1, 1);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>An int from min up to max, max excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        /// <summary>Set by the host to the device's screen.</summary>
        public static Resolution currentResolution { get; set; } = new Resolution { width = 1080, height = 1920 };
    }

    public static class Application
    {
        public static string identifier { get; set; } = "com.samplestudio.blockpuzzle";

        public static void OpenURL(string url) => Console.WriteLine("[open url] " + url);
    }

    public static class Input
    {
        /// <summary>Set by the host: where the finger is, in screen units (the same as world units here).</summary>
        public static Vector3 mousePosition { get; set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>A real HTTP GET; HttpClient honours the standard http_proxy setting.</summary>
    public class WWW
    {
        readonly System.Threading.Tasks.Task<string> request;

        public WWW(string url)
        {
            var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
            request = client.GetStringAsync(url);
        }

        public string error { get; private set; }
        public string text { get; private set; } = "";

        internal void Finish()
        {
            try
            {
                text = request.GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }

    /// <summary>Saved key/value pairs, kept in a small file so that the next start sees them.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static bool dirty;

        /// <summary>The file the values live in; the host may point it elsewhere before the first use.</summary>
        public static string FilePath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), Application.identifier, "prefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string[] p in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                        {
                            values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : (object)Uri.UnescapeDataString(p[2]);
                        }
                    }
                }
                return values;
            }
        }

        /// <summary>Forgets what was read, so that the file is read again (a new start of the program).</summary>
        public static void Reload() => values = null;

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void DeleteKey(string key) => dirty |= Values.Remove(key);

        static void Set(string key, object value)
        {
            Values[key] = value;
            dirty = true;
        }

        public static void Save()
        {
            if (!dirty)
            {
                return;
            }
            dirty = false;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + (p.Value is int ? "i\t" + p.Value : "s\t" + Uri.EscapeDataString((string)p.Value))));
        }
    }

    public static class Social
    {
        /// <summary>Hands the score on to the leaderboard stand-in.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback) =>
            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(score, board, callback);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is switched at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestScene(sceneName);
    }
}
