/*
 * Debug actions: log a message, open a random root event in the event view, and play the
 * "doorbell" effect through the event audio player.
 */
using UnityEngine;

public class DebugController : MonoBehaviour 
{
     public void HelloWorld()
     {
          Debug.Log("Hello world!");
     }


     public void TestEvents()
     {
          Debug.Log("DebugViewController::TestEvents called!");
          // This picks from all root events regardless of tag.
          string randomRootEventId = AccessHelper.Database.GetEventDB().GetRandomRootEvent().Id;

          AccessHelper.GameGUI.GetEventViewController().StartEvent(randomRootEventId);
     }


     public void TestRandomization()
     {
          Debug.Log("Random:" + Random.value);

          AccessHelper.Audio.EventAudioPlayer().PlayEffect("doorbell");
     }
     
}
