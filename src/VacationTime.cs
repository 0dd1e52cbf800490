using UnityEngine;

/// <summary>
/// In-game clock starting at 03:00; one minute passes every MinuteLength real seconds.
/// </summary>
public class VacationTime : MonoBehaviour 
{
     public bool Running = false;
     public int Minutes = 0;
     public int Days = 0;

     /// <summary>
     /// Seconds of real time per game minute.
     /// </summary>
     [Range(0.0F, 1.0F)]
     public float MinuteLength;


     private float time = 0;

     //Handle debugging from inspector
     public int Hours = 3;

     
	// Use this for initialization
	void Start () 
     {
	}

     public void Reset()
     {
          Running = false;

          Minutes = 0;
          Hours = 3;
          Days = 0;
     }
	
	// Update is called once per frame
	void Update () 
     {
          if(Running == false)
          {
               return;
          }

          time += Time.deltaTime;
          // Leftover time carries over to the next frame, so while frames are shorter than
          // MinuteLength the clock keeps its rate; at most one minute passes per frame.
          if(time > MinuteLength)
          {
               AddMinute();
               time -= MinuteLength;
          }
	}

     private void AddMinute()
     {
          Minutes++;

          if(Minutes >= 60)
          {
               Hours++;
               Minutes = 0;
          }


          // Checked apart from the minute rollover, so Hours set to 24 or more in the inspector
          // also rolls the day.
          if(Hours >= 24)
          {
               Days++;
               Hours = 0;
          }

     }
}
