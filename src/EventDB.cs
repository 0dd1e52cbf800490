/*
 * Builds lookups from the EventData asset in Awake: a dictionary keyed by Id and a list of root
 * events. It then hands out events either by id or at random filtered by tag. The lookups are
 * empty until Awake has run InitDatabase.
 */
using UnityEngine;
using System.Collections.Generic;

// Generates a database 

public class EventDB : MonoBehaviour 
{
     public EventData eventData;      // source of the event data

     private Dictionary<string, Event> eventDict = new Dictionary<string, Event>();
     private List<Event> rootEvents  = new List<Event>();
     
     public void InitDatabase()
     {
          if(!eventData)
          {
               Debug.LogWarning("EventDB is missing public reference to the EventData ScriptableObject.");
          }

          foreach(Event ev in eventData.EventList)
          {
               // Dictionary.Add throws ArgumentException on a duplicate Id, which stops loading
               // the remaining events.
               eventDict.Add(ev.Id, ev);

               Debug.Log("Adding event:" + ev.Id + ", rootEvent:" + ev.RootEvent.ToString());
               if(ev.RootEvent == true)
                    rootEvents.Add(ev);
          }
     }

     public Event GetEvent(string eventId)
     {
          Event ev = null;
          if(eventDict.TryGetValue(eventId, out ev))
          {
               return ev;
          }

          Debug.Log("Failed to GetEvent, unknown id:" + eventId);
          return null;

     }

     /// <summary>
     /// Returns a random Event with matching tag
     /// </summary>
     public Event GetRandomRootEvent(string tag)
     {
          List<Event> tagFilteredRootEvents = new List<Event>();

          foreach(Event ev in rootEvents)
          {
               Debug.Log("Resulted root event:" + ev.ToString());
               // String == is an ordinal, case-sensitive comparison. Events without a tag
               // attribute have a null tag, which matches only a null argument.
               if(tag == ev.tag)
               {
                    tagFilteredRootEvents.Add(ev);
               }
          }

          // With integer arguments Random.Range excludes the maximum, so the index falls in
          // 0..Count-1; for example, 3 matches give 0, 1 or 2. With no matches the indexing throws
          // ArgumentOutOfRangeException, so every requested tag needs at least one root event.
          return tagFilteredRootEvents[ Random.Range(0, tagFilteredRootEvents.Count) ];
     }

     /// <summary>
     /// Returns a random root event
     /// </summary>
     public Event GetRandomRootEvent()
     {
          return rootEvents[ Random.Range(0, rootEvents.Count) ];
     }

     /// <summary>
     /// Returns a random Event
     /// </summary>
     public Event GetRandomEvent(string tag)
     {
          List<Event> tagFilteredEvents = new List<Event>();

          // Unlike the root variants, this scans every event, root or not.
          foreach(Event ev in eventData.EventList)
          {
               Debug.Log("Resulted root event:" + ev.ToString());
               if(tag == ev.tag)
               {
                    tagFilteredEvents.Add(ev);
               }
          }

          return tagFilteredEvents[ Random.Range(0, tagFilteredEvents.Count) ];
     }


     /// <summary>
     /// Returns a root event, which does not have any of the given tags.
     /// </summary>
     public Event GetRandomRootEventExcluding(List<string> tags)
     {
          List<Event> tagFilteredRootEvents = new List<Event>();

          foreach(Event ev in rootEvents)
          {
               Debug.Log("Resulted root event:" + ev.ToString());
               // Untagged events (tag null) are kept unless the list contains null.
               if(tags.Contains(ev.tag) == false)
               {
                    tagFilteredRootEvents.Add(ev);
               }
          }

          return tagFilteredRootEvents[ Random.Range(0, tagFilteredRootEvents.Count) ];
     }

     /// <summary>
     /// Awake runs before any Start, so scripts that query the database from Start or later find it
     /// filled.
     /// </summary>
     public void Awake()
     {
          InitDatabase();
     }
}
