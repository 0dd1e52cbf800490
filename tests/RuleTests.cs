/*
 * Checks the event system's rules on small, fixed data: parsing event XML, looking events up in
 * the database, clamping player needs and rolling the vacation clock. The shared XML string feeds
 * EventData.PopulateEventList, and LoadDatabase wraps the parsed data in an initialised EventDB
 * component. Test parallelisation is turned off for the assembly, so tests that touch the static
 * Engine or create game objects run one at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The rules that the jobs rest on, each on data of its own.
/// </summary>
public class RuleTests
{
     /// <summary>
     /// Three events: breakfast is a root tagged morning with one no-argument cause, beach is a
     /// root with no tag or sfx, and brunch is tagged morning but is not a root.
     /// </summary>
     private const string Xml =
          "<events>" +
          "<event id='breakfast' root='true' tag='morning' sfx='doorbell'><title>Breakfast</title><screen>kitchen</screen><description>Eat.</description><actions>" +
          "<action id='eat'><title>Eat</title>" +
          "<causes><cause id='log_call'><arg name='test1' value='a'/><arg name='test2' value='b'/></cause><cause id='hide_valuables'/></causes>" +
          "<effects><effect id='jump_to_random_n2'><arg name='eventId1' value='x'/><arg name='eventId2' value='y'/></effect></effects></action>" +
          "</actions></event>" +
          "<event id='beach' root='true'><title>Beach</title><screen>beach</screen><description>Swim.</description><actions/></event>" +
          "<event id='brunch' root='false' tag='morning'><title>Brunch</title><screen>brunch</screen><description>Late.</description><actions/></event>" +
          "</events>";

     /// <summary>
     /// The data is parsed before it is assigned, and InitDatabase runs only after eventData is
     /// set, so it builds from the full list.
     /// </summary>
     private static EventDB LoadDatabase()
     {
          EventData data = ScriptableObject.CreateInstance<EventData>();
          data.PopulateEventList(Xml);
          EventDB eventDB = new GameObject("Database").AddComponent<EventDB>();
          eventDB.eventData = data;
          eventDB.InitDatabase();
          return eventDB;
     }

     [Fact]
     public void PopulateEventListReadsOptionalAttributesAndArgumentsInOrder()
     {
          EventData data = ScriptableObject.CreateInstance<EventData>();
          data.PopulateEventList(Xml);

          Event breakfast = data.EventList[0];
          Assert.Equal(3, data.EventList.Count);
          Assert.True(breakfast.RootEvent);
          Assert.Equal(("morning", "doorbell", "Breakfast", "kitchen", "Eat."), (breakfast.tag, breakfast.sfx, breakfast.Title, breakfast.Screen, breakfast.Description));
          Assert.Equal(new[] { "a", "b" }, breakfast.ActionList[0].CauseList[0].GetArgArray());
          // The hide_valuables cause has no arg elements, so GetArgArray returns null rather than
          // an empty array.
          Assert.Null(breakfast.ActionList[0].CauseList[1].GetArgArray());
          Assert.Equal(new[] { "x", "y" }, breakfast.ActionList[0].EffectList[0].GetArgArray());
          Assert.Null(data.EventList[1].tag);
          Assert.Null(data.EventList[1].sfx);
          Assert.False(data.EventList[2].RootEvent);
     }

     [Fact]
     public void GetArgArrayGivesNullWithoutArguments()
     {
          Assert.Null(new EventCause().GetArgArray());
          Assert.Null(new EventEffect().GetArgArray());
     }

     [Fact]
     public void EventDBLooksUpByIdAndPicksRootEventsByTag()
     {
          EventDB eventDB = LoadDatabase();

          Assert.Equal("Brunch", eventDB.GetEvent("brunch").Title);
          Assert.Null(eventDB.GetEvent("unknown"));
          // The picks are random, so each is repeated; in this data only breakfast is a morning
          // root and only beach is a root without that tag, so every draw must match.
          for(int i = 0; i < 20; i++)
          {
               Assert.Equal("breakfast", eventDB.GetRandomRootEvent("morning").Id);
               Assert.Equal("beach", eventDB.GetRandomRootEventExcluding(new List<string> { "morning" }).Id);
               Assert.NotEqual("brunch", eventDB.GetRandomRootEvent().Id);
               // Breakfast and brunch both carry the morning tag, and brunch is not a root, so
               // this pick does not require a root.
               Assert.Equal("morning", eventDB.GetRandomEvent("morning").tag);
          }
     }

     [Fact]
     public void PlayerStateHoldsNeedsBetweenZeroAndHundred()
     {
          PlayerState player = new GameObject("GameStates").AddComponent<PlayerState>();

          // 150 is above the range and is held at 100; -5 is below it and is held at 0.
          player.Health = 150;
          player.Money = -5;

          Assert.Equal(100, player.Health);
          Assert.Equal(0, player.Money);
     }

     [Fact]
     public void VacationTimeRollsMinutesIntoHoursAndHoursIntoDays()
     {
          // The static Engine is reset before the clock is created and run.
          Engine.Clear();
          VacationTime clock = new GameObject("GameStates").AddComponent<VacationTime>();
          clock.Running = true;
          clock.Hours = 22;
          clock.Minutes = 59;

          // One frame takes 22:59 to 23:00, so the minute overflow carries into the hour.
          Engine.RunFrame(1, false);
          Assert.Equal((0, 23, 0), (clock.Days, clock.Hours, clock.Minutes));

          // At 23:59, one more frame carries through both hours and days, giving day 1 at 0:00.
          clock.Minutes = 59;
          Engine.RunFrame(1, false);
          Assert.Equal((1, 0, 0), (clock.Days, clock.Hours, clock.Minutes));
     }
}
