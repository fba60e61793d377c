// Stands in for Unity's engine services that the scripts call: vectors, physics settings, time,
// random numbers, PlayerPrefs, input, cursor, application and log.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    /// <summary>
    /// The host sets deltaTime each frame.
    /// </summary>
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Random
    {
        private static readonly System.Random source = new System.Random();

        public static float Range(float min, float max) => min + (float) source.NextDouble() * (max - min);

        // The int form never returns max.
        public static int Range(int min, int max) => source.Next(min, max);
    }

    /// <summary>
    /// A key-value store in memory; a key never set reads "" and 0.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        private static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static string GetString(string key) => strings.TryGetValue(key, out var value) ? value : "";

        public static void SetString(string key, string value) => strings[key] = value;

        public static float GetFloat(string key) => floats.TryGetValue(key, out var value) ? value : 0;

        public static void SetFloat(string key, float value) => floats[key] = value;
    }

    public enum KeyCode { Escape }

    /// <summary>
    /// The host puts a key into down for the one frame in which it is pressed.
    /// </summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    /// <summary>
    /// Quit only records that quitting was asked; the host then stops.
    /// </summary>
    public static class Application
    {
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
