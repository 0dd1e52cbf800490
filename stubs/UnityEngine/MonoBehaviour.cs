// Stand-in for the game engine, not the engine itself: scripts, coroutines and the frame loop
// that the engine runs over the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
     public class MonoBehaviour : Component
     {
          internal bool awoken;
          internal bool started;

          /// <summary>
          /// Runs the routine at once up to its first yield; the frame loop resumes it.
          /// </summary>
          public void StartCoroutine(IEnumerator routine)
          {
               Engine.Resume(new Engine.Routine { owner = this, body = routine });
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

     /// <summary>
     /// Stand-in only: the one scene, and the frame loop that a start calls.
     /// </summary>
     public static class Engine
     {
          internal class Routine
          {
               public MonoBehaviour owner;
               public IEnumerator body;
               public float wait;
          }

          internal static List<GameObject> roots = new List<GameObject>();
          internal static List<Object> destroyQueue = new List<Object>();
          private static List<Routine> routines = new List<Routine>();

          /// <summary>
          /// Empties the scene and the assets, for a fresh scene.
          /// </summary>
          public static void Clear()
          {
               roots.Clear();
               destroyQueue.Clear();
               routines.Clear();
               Resources.assets.Clear();
          }

          /// <summary>
          /// One frame: Awake, Start and Update of the active scripts, then coroutines, then the
          /// frame's Destroy calls. The mouse button is held for this frame when mouseButton is set.
          /// </summary>
          public static void RunFrame(float deltaTime, bool mouseButton)
          {
               Time.deltaTime = deltaTime;
               Input.mouseButton = mouseButton;

               List<MonoBehaviour> scripts = new List<MonoBehaviour>();
               foreach(GameObject root in roots.ToArray())
                    root.CollectScripts(scripts);

               foreach(MonoBehaviour script in scripts)
               {
                    if(!script.awoken)
                    {
                         script.awoken = true;
                         Send(script, "Awake");
                    }
               }
               foreach(MonoBehaviour script in scripts)
               {
                    if(!script.started && script.gameObject.Live)
                    {
                         script.started = true;
                         Send(script, "Start");
                    }
               }
               foreach(MonoBehaviour script in scripts)
               {
                    if(script.gameObject.Live)
                         Send(script, "Update");
               }

               foreach(Routine routine in routines.ToArray())
               {
                    routine.wait -= deltaTime;
                    if(routine.wait <= 0)
                         Resume(routine);
               }

               foreach(Object obj in destroyQueue.ToArray())
               {
                    if(obj is GameObject gameObject)
                         gameObject.Remove();
                    else
                         obj.destroyed = true;
               }
               destroyQueue.Clear();
          }

          internal static void Resume(Routine routine)
          {
               routines.Remove(routine);
               if(routine.owner && routine.body.MoveNext())
               {
                    routine.wait = routine.body.Current is WaitForSeconds w ? w.seconds : 0;
                    routines.Add(routine);
               }
          }

          /// <summary>
          /// Calls the message on the most derived class that declares it, public or not.
          /// </summary>
          private static void Send(MonoBehaviour script, string message)
          {
               for(Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
               {
                    MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                    if(method != null)
                    {
                         method.Invoke(script, null);
                         return;
                    }
               }
          }
     }
}
