// Stand-in for the Unity engine: vectors, maths, time, random numbers, input, logging and quitting.
using System;
using System.Collections.Generic;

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

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static readonly Quaternion identity = new Quaternion { w = 1 };
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }

        public static float Floor(float f) { return (float)Math.Floor(f); }
    }

    public static class Time
    {
        // The frame's time times timeScale.
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        // a may be more than b.
        public static float Range(float a, float b) { return a + (float)source.NextDouble() * (b - a); }

        // Never gives max.
        public static int Range(int min, int max) { return source.Next(min, max); }
    }

    public enum KeyCode { Space, LeftShift, LeftArrow, RightArrow, UpArrow, DownArrow }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        // The host holds keys for the frames to come, pressing them anew.
        public static void Hold(params KeyCode[] keys)
        {
            held = new HashSet<KeyCode>(keys);
            heldBefore = new HashSet<KeyCode>();
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        // The arrows: -1, 0 or 1.
        public static float GetAxis(string axisName)
        {
            return axisName == "Horizontal" ? Axis(KeyCode.LeftArrow, KeyCode.RightArrow) : Axis(KeyCode.DownArrow, KeyCode.UpArrow);
        }

        // Jump, on Space, is the one button: down only on the frame it goes down.
        public static bool GetButtonDown(string buttonName) { return held.Contains(KeyCode.Space) && !heldBefore.Contains(KeyCode.Space); }

        static float Axis(KeyCode less, KeyCode more) { return (GetKey(more) ? 1 : 0) - (GetKey(less) ? 1 : 0); }

        internal static void EndFrame() { heldBefore = held; }
    }

    public static class Application
    {
        public static bool isPlaying = true;

        // Ends the host's frame loop.
        public static void Quit() { isPlaying = false; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
