// Stand-in for the game engine, not the engine itself: the base of every engine object, and
// ScriptableObject.
namespace UnityEngine
{
     /// <summary>
     /// A named engine object; it tests false when null or destroyed.
     /// </summary>
     public class Object
     {
          internal bool destroyed;

          public virtual string name { get; set; }

          public static implicit operator bool(Object obj)
          {
               return !ReferenceEquals(obj, null) && !obj.destroyed;
          }

          /// <summary>
          /// Copies a GameObject with its children and components into the scene.
          /// </summary>
          public static Object Instantiate(Object original)
          {
               return ((GameObject) original).Copy();
          }

          /// <summary>
          /// The object is removed at the end of the frame.
          /// </summary>
          public static void Destroy(Object obj)
          {
               Engine.destroyQueue.Add(obj);
          }
     }

     public class ScriptableObject : Object
     {
          public static T CreateInstance<T>() where T : ScriptableObject, new()
          {
               return new T();
          }
     }
}
