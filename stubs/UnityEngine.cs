// A plain stand-in for the Unity engine: only the members that the game and its start call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class Component
    {
        public List<Component> components = new List<Component>();

        public T GetComponent<T>() where T : Component
        {
            return this as T ?? (T)components.Find(c => c is T);
        }

        /// <summary>
        /// Looks up a method only on this object's own type, public or not, unlike Unity, which
        /// calls the method on every script of the GameObject.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
                return;
            }
            method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class RectTransform : Component
    {
        public Vector3 eulerAngles;

        /// <summary>
        /// Adds the angles straight onto eulerAngles, so z can pass 360 or go negative, unlike
        /// Unity, whose eulerAngles read back within 0 to 360.
        /// </summary>
        public void Rotate(Vector3 angles)
        {
            eulerAngles = new Vector3(eulerAngles.x + angles.x, eulerAngles.y + angles.y, eulerAngles.z + angles.z);
        }
    }

    public class GameObject
    {
        public bool activeSelf;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Animator : Component
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out object value) && (bool)value;
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        public static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }
    }

    public enum SystemLanguage
    {
        Belarusian,
        English,
        Russian,
        Ukrainian
    }

    public static class Application
    {
        public static bool quitRequested;

        /// <summary>
        /// Taken from the current UI culture here, with any language other than Russian, Belarusian
        /// or Ukrainian reported as English; Unity reads the device language.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ru": return SystemLanguage.Russian;
                    case "be": return SystemLanguage.Belarusian;
                    case "uk": return SystemLanguage.Ukrainian;
                    default: return SystemLanguage.English;
                }
            }
        }

        /// <summary>
        /// Only sets a flag that the console loop checks, unlike Unity, where Quit closes the
        /// running application.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public static class PlayerPrefs
    {
        static string PathOf(string key)
        {
            return Path.Combine(Environment.GetEnvironmentVariable("PLAYERPREFS_DIR") ?? "", key);
        }

        public static bool HasKey(string key)
        {
            return File.Exists(PathOf(key));
        }

        /// <summary>
        /// Throws when the key has no file, unlike Unity, which returns an empty string for a
        /// missing key.
        /// </summary>
        public static string GetString(string key)
        {
            return File.ReadAllText(PathOf(key));
        }

        public static void SetString(string key, string value)
        {
            File.WriteAllText(PathOf(key), value);
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Social
    {
        public static ISocialPlatform Active;

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Image()
        {
            components.Add(new RectTransform());
        }
    }

    public class Text : Component
    {
        public string text;
    }
}
