// Stand-in for the game engine, not the engine itself: resources beside the program, sprites and
// sound. The speaker is the standard output: a clip played prints a line naming it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
     public class Sprite : Object
     {
     }

     public class AudioClip : Object
     {
     }

     public class AudioSource : Component
     {
          public AudioClip clip;

          public void Play()
          {
               PlayOneShot(clip, 1.0f);
          }

          /// <summary>
          /// A null clip plays nothing.
          /// </summary>
          public void PlayOneShot(AudioClip clip, float volumeScale)
          {
               if(clip)
                    Console.WriteLine("(sound: " + clip.name + ")");
          }
     }

     public static class Resources
     {
          internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

          /// <summary>
          /// Stand-in only: keeps an object that the start built as the asset at path, out of the
          /// scene.
          /// </summary>
          public static void Add(string path, GameObject asset)
          {
               Engine.roots.Remove(asset);
               assets[path] = asset;
          }

          public static Object Load(string path)
          {
               assets.TryGetValue(path, out Object asset);
               return asset;
          }

          /// <summary>
          /// An object named after the file Resources/path.* beside the program, or null.
          /// </summary>
          public static T Load<T>(string path) where T : Object, new()
          {
               string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
               if(!Directory.Exists(folder))
                    return null;
               foreach(string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
                    return new T { name = Path.GetFileNameWithoutExtension(file) };
               return null;
          }
     }
}
