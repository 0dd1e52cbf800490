// Stand-in for the game engine, not the engine itself: the UI components that the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
     public class Text : Component
     {
          public string text;
     }

     public class Image : Component
     {
          public Sprite sprite;
     }

     public class Button : Component
     {
          /// <summary>
          /// A click invokes the listeners in the order they were added.
          /// </summary>
          public class ButtonClickedEvent
          {
               internal List<Action> listeners = new List<Action>();

               public void AddListener(Action call)
               {
                    listeners.Add(call);
               }

               public void Invoke()
               {
                    foreach(Action call in listeners.ToArray())
                         call();
               }
          }

          public ButtonClickedEvent onClick = new ButtonClickedEvent();

          internal override Component Copy()
          {
               Button copy = (Button) base.Copy();
               copy.onClick = new ButtonClickedEvent { listeners = new List<Action>(onClick.listeners) };
               return copy;
          }
     }
}
