using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Event holds all information about an event i.e. Title, Description, Related Actions and Outcomes
/// </summary>

[System.Serializable]
public class Event
{
     /// <summary>
     /// Key in EventDB; must be unique across all events.
     /// </summary>
     public string Id;
     /// <summary>
     /// Only root events are picked at random; the rest are reached by id.
     /// </summary>
     public bool RootEvent = false;
     public string Title;
     public string Description;
     public string Screen;
     /// <summary>
     /// Resource name under Audio/sfx, and null when the XML has no sfx attribute.
     /// </summary>
     public string sfx;
     /// <summary>
     /// Used by EventDB to filter; null when untagged.
     /// </summary>
     public string tag;
     public List<EventAction> ActionList = new List<EventAction>();

     public override string ToString()
     {
          return string.Format("[Event id:" + Id + ", Title:" + Title + "]");
     }
}
