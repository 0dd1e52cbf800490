// Stand-in for the game engine, not the engine itself: a GameObject of the scene, its components
// and its place in the hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
     public class GameObject : Object
     {
          private readonly List<Component> components = new List<Component>();

          public Transform transform { get; private set; }
          public bool activeSelf { get; private set; } = true;

          /// <summary>
          /// A new object stands at the root of the scene.
          /// </summary>
          public GameObject(string name)
          {
               this.name = name;
               Add(new Transform());
               Engine.roots.Add(this);
          }

          /// <summary>
          /// A RectTransform takes the place of the plain Transform; add it before any parenting.
          /// </summary>
          public T AddComponent<T>() where T : Component, new()
          {
               return (T) Add(new T());
          }

          private Component Add(Component component)
          {
               component.gameObject = this;
               if(component is Transform t)
               {
                    components.Remove(transform);
                    transform = t;
               }
               components.Add(component);
               return component;
          }

          public void SetActive(bool value)
          {
               activeSelf = value;
          }

          /// <summary>
          /// Active and in the scene: every parent active, and the root not an asset.
          /// </summary>
          internal bool Live
          {
               get
               {
                    Transform parent = transform.parent;
                    return activeSelf && !destroyed && (parent == null ? Engine.roots.Contains(this) : parent.gameObject.Live);
               }
          }

          /// <summary>
          /// The first active object of the scene with this name.
          /// </summary>
          public static GameObject Find(string name)
          {
               foreach(GameObject root in Engine.roots)
               {
                    GameObject found = root.FindActive(name);
                    if(found != null)
                         return found;
               }
               return null;
          }

          private GameObject FindActive(string name)
          {
               if(!activeSelf)
                    return null;
               if(this.name == name)
                    return this;
               foreach(Transform child in transform)
               {
                    GameObject found = child.gameObject.FindActive(name);
                    if(found != null)
                         return found;
               }
               return null;
          }

          public Component GetComponent(Type type)
          {
               return components.Find(type.IsInstanceOfType);
          }

          public T GetComponent<T>() where T : Component
          {
               return (T) GetComponent(typeof(T));
          }

          /// <summary>
          /// This object first, then its active children depth first.
          /// </summary>
          public T GetComponentInChildren<T>() where T : Component
          {
               T found = GetComponent<T>();
               foreach(Transform child in transform)
               {
                    if(found == null && child.gameObject.activeSelf)
                         found = child.gameObject.GetComponentInChildren<T>();
               }
               return found;
          }

          internal void CollectScripts(List<MonoBehaviour> scripts)
          {
               if(!activeSelf)
                    return;
               foreach(Component c in components)
               {
                    if(c is MonoBehaviour script)
                         scripts.Add(script);
               }
               foreach(Transform child in transform)
                    child.gameObject.CollectScripts(scripts);
          }

          internal GameObject Copy()
          {
               GameObject copy = new GameObject(name);
               copy.activeSelf = activeSelf;
               foreach(Component c in components)
                    copy.Add(c.Copy());
               foreach(Transform child in transform)
                    child.gameObject.Copy().transform.SetParent(copy.transform, false);
               return copy;
          }

          internal void Remove()
          {
               transform.Detach();
               MarkDestroyed();
          }

          private void MarkDestroyed()
          {
               destroyed = true;
               foreach(Component c in components)
                    c.destroyed = true;
               foreach(Transform child in transform)
                    child.gameObject.MarkDestroyed();
          }
     }
}
