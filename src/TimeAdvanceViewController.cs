/*
 * While the game is in TIME_ADVANCE, mirrors VacationTime on screen (the window sprite by hour and
 * the rotation of the clock hands) and decides when the next event starts. It counts the minutes
 * since the last event. Once MinutesToNextEvent is reached, it starts a "morning" root event once
 * per Reset or otherwise a non-morning root event, and switches GameScript to EVENT. Reaching
 * 23:59 sets WIN instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeAdvanceViewController : BaseView 
{
     public Transform HourHand;
     public Transform MinuteHand;
     public UnityEngine.UI.Image Window;

     public Sprite Night;
     public Sprite EarlyMorning;
     public Sprite Morning;
     public Sprite Day;

     /// <summary>
     /// Holds the tags whose event may still run once. "morning" is removed after its event has
     /// started.
     /// </summary>
     private List<string> m_tags;
     private bool m_newDay = true;

     public int LastHour;
     public int LastMinutes;
     public int MinutesCounter;
     public int MinutesToNextEvent;

     // Use this for initialization
     void Start () 
     {
          Reset();
     }

     public void Reset()
     {
          m_tags = new List<string>(){"morning"};

          // Random.value lies in 0..1 inclusive, so the first delay is 360 to 480 minutes. From
          // the 03:00 reset, that puts the first check between 09:00 and 11:00.
          MinutesToNextEvent = (int)(Random.value * 120 + 360);
          MinutesCounter = 0;
          LastHour = 0;
          LastMinutes = 0;
     }
     
     // Update is called once per frame
     void Update () 
     {
          if(AccessHelper.GameLogic.GetGameScript().CurrentState != GameScript.GameState.TIME_ADVANCE)
          {
               return;
          }

          VacationTime vacationTime = AccessHelper.GameLogic.GetVacationTime();

          // Hours 0–5 show Night, hour 6 shows EarlyMorning, hours 7–9 show Morning, and hours 10
          // and later show Day.
          if( vacationTime.Hours < 6)
          {
               Window.sprite = Night;
          }else if(vacationTime.Hours < 7)
          {
               Window.sprite = EarlyMorning;
          }
          else if(vacationTime.Hours < 10)
          {
               Window.sprite = Morning;
          }
          else
          {
               Window.sprite = Day;
          }


          // hours maps the 24-hour clock onto the 12-hour dial as 0 to -11. Negative angles turn
          // the hands clockwise. For example, 15:30 gives an hour hand at -90 - 15 = -105 degrees
          // and a minute hand at -180.
          var hours = vacationTime.Hours < 12 ? -vacationTime.Hours : -vacationTime.Hours + 12;

          HourHand.localRotation = Quaternion.Euler(0, 0, 30 * hours + 0.5f * -vacationTime.Minutes);
          MinuteHand.localRotation = Quaternion.Euler(0, 0, 6 * -vacationTime.Minutes);

          // VacationTime advances at most one minute per frame, so 23:59 is not skipped while time
          // is advancing.
          if(vacationTime.Hours == 23 && vacationTime.Minutes == 59)
          {
               //Win condition (for now)
               AccessHelper.GameLogic.GetGameScript().CurrentState = GameScript.GameState.WIN;
               return;
          }

          // Elapsed minutes since the last event; for example, a last event at 09:40 and a time of
          // 11:10 give (11-9)*60 + 10 - 40 = 90.
          MinutesCounter = (vacationTime.Hours - LastHour) * 60 + vacationTime.Minutes - LastMinutes;

          if(MinutesCounter < MinutesToNextEvent)
          {
               return;
          }

          // The morning branch covers hours 7–11 while "morning" is still pending; otherwise the
          // branch below covers hours 10–22.
          if(vacationTime.Hours > 6 && vacationTime.Hours < 12 && m_tags.Contains("morning"))
          {
               Event nextEvent =  AccessHelper.Database.GetEventDB().GetRandomRootEvent("morning");
               AccessHelper.GameGUI.GetEventViewController().StartEvent(nextEvent.Id);
               AccessHelper.GameLogic.GetGameScript().CurrentState = GameScript.GameState.EVENT;

               m_tags.Remove("morning");
          }
          else if (vacationTime.Hours > 9 && vacationTime.Hours < 23)
          {
               Event nextEvent =  AccessHelper.Database.GetEventDB().GetRandomRootEventExcluding(new List<string>{"morning"});
               AccessHelper.GameGUI.GetEventViewController().StartEvent(nextEvent.Id);
               AccessHelper.GameLogic.GetGameScript().CurrentState = GameScript.GameState.EVENT;
          }

          LastHour = vacationTime.Hours;
          LastMinutes = vacationTime.Minutes;

          // 180 * Random.value is clamped to 40..120: draws below about 0.22 give 40 and draws
          // above about 0.67 give 120.
          MinutesToNextEvent =  Mathf.Clamp( (int) (180 * Random.value), 40, 120);

     }
}
