// Stand-in for the game engine, not the engine itself: components, Transform and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
     public class Component : Object
     {
          public GameObject gameObject { get; internal set; }

          public Transform transform
          {
               get { return gameObject.transform; }
          }

          public override string name
          {
               get { return gameObject.name; }
               set { gameObject.name = value; }
          }

          public Component GetComponent(Type type)
          {
               return gameObject.GetComponent(type);
          }

          public T GetComponent<T>() where T : Component
          {
               return gameObject.GetComponent<T>();
          }

          public T GetComponentInChildren<T>() where T : Component
          {
               return gameObject.GetComponentInChildren<T>();
          }

          internal virtual Component Copy()
          {
               return (Component) MemberwiseClone();
          }
     }

     /// <summary>
     /// Enumerates its direct children.
     /// </summary>
     public class Transform : Component, IEnumerable
     {
          internal Transform parent;
          internal List<Transform> children = new List<Transform>();

          public Vector3 localScale = new Vector3(1, 1, 1);
          public Quaternion localRotation;

          /// <summary>
          /// worldPositionStays is ignored here and nothing is recomputed; in Unity a true value
          /// adjusts the local position, rotation and scale so that the world pose stays the same.
          /// </summary>
          public void SetParent(Transform newParent, bool worldPositionStays)
          {
               Detach();
               parent = newParent;

               if(parent != null)
                    parent.children.Add(this);
               else
                    Engine.roots.Add(gameObject);
          }

          /// <summary>
          /// Takes this transform out of its parent, or out of the scene's roots.
          /// </summary>
          internal void Detach()
          {
               if(parent != null)
                    parent.children.Remove(this);
               else
                    Engine.roots.Remove(gameObject);
          }

          /// <summary>
          /// Follows a path of names such as "a/b/c", through inactive children too.
          /// </summary>
          public Transform Find(string path)
          {
               Transform found = this;
               foreach(string name in path.Split('/'))
               {
                    found = found?.children.Find(c => c.name == name);
               }
               return found;
          }

          public IEnumerator GetEnumerator()
          {
               return new List<Transform>(children).GetEnumerator();
          }

          internal override Component Copy()
          {
               Transform copy = (Transform) base.Copy();
               copy.parent = null;
               copy.children = new List<Transform>();
               return copy;
          }
     }

     public class RectTransform : Transform
     {
          public Vector2 sizeDelta;
     }
}
