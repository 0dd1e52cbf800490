// Stand-in for the game engine, not the engine itself: vectors, rotation, maths, randomness,
// time, input, logging and the inspector's Range attribute.
using System;

namespace UnityEngine
{
     public struct Vector2
     {
          public float x;
          public float y;

          public Vector2(float x, float y)
          {
               this.x = x;
               this.y = y;
          }
     }

     public struct Vector3
     {
          public float x;
          public float y;
          public float z;

          public Vector3(float x, float y, float z)
          {
               this.x = x;
               this.y = y;
               this.z = z;
          }
     }

     /// <summary>
     /// Keeps the angles it was made from.
     /// </summary>
     public struct Quaternion
     {
          /// <summary>
          /// Angles are kept exactly as passed, negatives included, whereas Unity's eulerAngles
          /// reads back angles brought into 0 to 360, so a z of -135 would read 225 there.
          /// </summary>
          public Vector3 eulerAngles;

          public static Quaternion Euler(float x, float y, float z)
          {
               return new Quaternion { eulerAngles = new Vector3(x, y, z) };
          }
     }

     public static class Mathf
     {
          public static float Clamp(float value, float min, float max)
          {
               return Math.Clamp(value, min, max);
          }

          public static int Clamp(int value, int min, int max)
          {
               return Math.Clamp(value, min, max);
          }
     }

     public static class Random
     {
          private static readonly System.Random generator = new System.Random();

          public static float value
          {
               get { return (float) generator.NextDouble(); }
          }

          /// <summary>
          /// The upper bound is excluded.
          /// </summary>
          public static int Range(int min, int max)
          {
               return generator.Next(min, max);
          }
     }

     public static class Time
     {
          public static float deltaTime { get; internal set; }
     }

     public static class Input
     {
          internal static bool mouseButton;

          /// <summary>
          /// Only button 0 can ever be held here; Unity also reports buttons 1 and 2.
          /// </summary>
          public static bool GetMouseButton(int button)
          {
               return button == 0 && mouseButton;
          }
     }

     /// <summary>
     /// Logs to standard error.
     /// </summary>
     public static class Debug
     {
          public static void Log(object message)
          {
               Console.Error.WriteLine(message);
          }

          public static void LogWarning(object message)
          {
               Console.Error.WriteLine("Warning: " + message);
          }
     }

     [AttributeUsage(AttributeTargets.Field)]
     public class RangeAttribute : Attribute
     {
          public RangeAttribute(float min, float max)
          {
          }
     }
}
