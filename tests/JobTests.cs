/*
 * Plays the game through the real scene and frame loop. Each test builds a fresh scene with
 * VacationScene.Build, drives time with Frames at the console's frame step, and reads results back
 * from GUI objects and state scripts. StartDay adds one extra event to the loaded data and clicks
 * past the start screen, so most tests begin with the clock running from 3:00. ShowEvent puts an
 * event on screen directly, Choose and Click invoke a button's listeners and then run one frame,
 * and Output captures what a step prints. The engine keeps the scene in static fields, which is
 * why every test builds its own first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, played through the scene that the start builds and the frame loop.
/// </summary>
public class JobTests
{
     /// <summary>
     /// Read through AccessHelper on each use and never kept in a field, because each test builds a
     /// new scene.
     /// </summary>
     private static GameScript Game
     {
          get { return AccessHelper.GameLogic.GetGameScript(); }
     }

     private static VacationTime Clock
     {
          get { return AccessHelper.GameLogic.GetVacationTime(); }
     }

     private static PlayerState Player
     {
          get { return AccessHelper.GameStates.GetPlayerState(); }
     }

     private static EventViewController EventView
     {
          get { return AccessHelper.GameGUI.GetEventViewController(); }
     }

     /// <summary>
     /// Each frame uses the console's step, so game time passes as in play; with mouseButton set
     /// the button is held in every one of the count frames.
     /// </summary>
     private static void Frames(int count, bool mouseButton = false)
     {
          for(int i = 0; i < count; i++)
               Engine.RunFrame(VacationScene.FrameStep, mouseButton);
     }

     /// <summary>
     /// An event that the shipped data lacks: methods that do not exist, and hide_event_view alone.
     /// </summary>
     private const string TestEvent =
          "<events><event id='broken' root='false'><title>Broken</title><screen>none</screen><description>-</description><actions>" +
          "<action id='go'><title>Go</title><causes><cause id='no_such_cause'/><cause id='decrease_money'><arg name='amount' value='10'/></cause><cause id='decrease_health'><arg name='amount' value='2.5'/></cause></causes>" +
          "<effects><effect id='no_such_effect'/><effect id='event_finish'/></effects></action>" +
          "<action id='hide'><title>Hide</title><causes/><effects><effect id='hide_event_view'/></effects></action></actions></event></events>";

     /// <summary>
     /// Ten frames reach the start screen, then one frame with the button held starts the day;
     /// AClickOnTheStartScreenStartsTheClockAtThree checks that this leaves the clock running from
     /// 3:00.
     /// </summary>
     private static void StartDay()
     {
          VacationScene.Build();
          // Tests that follow StartDay use both shipped events, such as beach, and the broken
          // event, so this second parse must keep the events already loaded.
          AccessHelper.Database.GetEventDB().eventData.PopulateEventList(TestEvent);
          Frames(10);
          Frames(1, true);
     }

     /// <summary>
     /// Starts the event and waits in EVENT, as the time-advance view does.
     /// </summary>
     private static void ShowEvent(string eventId)
     {
          EventView.StartEvent(eventId);
          Game.CurrentState = GameScript.GameState.EVENT;
          // One frame after setting EVENT lets the scripts run in the new state before the test
          // reads the view.
          Frames(1);
     }

     private static string Text(Component view, string path)
     {
          // Find follows the slash path through inactive children too, so texts can be read while
          // a view is hidden; a wrong path gives null and the GetComponent call throws.
          return view.transform.Find(path).GetComponent<Text>().text;
     }

     private static List<Button> Buttons(Transform parent)
     {
          // Only direct children are inspected, in the order they were parented, so a button
          // nested one level deeper is not counted.
          return parent.Cast<Transform>().Select(t => t.GetComponent<Button>()).Where(b => b != null).ToList();
     }

     private static void Click(Transform parent, string label)
     {
          // First throws when no button carries the label, so a misspelt or missing choice fails
          // the test.
          Buttons(parent).First(b => Text(b, "Text") == label).onClick.Invoke();
          Frames(1);
     }

     private static void Choose(string label)
     {
          Click(EventView.transform.Find("BGPanel/EventPanel/ActionPanel"), label);
     }

     private static bool Shown(BaseView view)
     {
          // A view counts as shown when any direct child is active; the view's own object is not
          // checked.
          return view.transform.Cast<Transform>().Any(t => t.gameObject.activeSelf);
     }

     /// <summary>
     /// The writer is swapped back in finally, so a step that throws does not leave later output
     /// captured. Debug.Log goes to standard error and sounds to standard output, hence the errors
     /// switch.
     /// </summary>
     private static string Output(Action action, bool errors = false)
     {
          TextWriter old = errors ? Console.Error : Console.Out;
          StringWriter captured = new StringWriter();
          if(errors) Console.SetError(captured); else Console.SetOut(captured);
          try
          {
               action();
          }
          finally
          {
               if(errors) Console.SetError(old); else Console.SetOut(old);
          }
          return captured.ToString();
     }

     [Fact]
     public void EventDataLoadsIntoTheDatabase()
     {
          VacationScene.Build();
          Frames(1);

          EventDB eventDB = AccessHelper.Database.GetEventDB();
          // Relies on the shipped events.xml: Room service as the morning root event, a tag named
          // visitor and sunburn as a non-root event.
          Assert.Equal("Room service", eventDB.GetRandomRootEvent("morning").Title);
          Assert.Equal("visitor", eventDB.GetRandomEvent("visitor").tag);
          Assert.False(eventDB.GetEvent("sunburn").RootEvent);
     }

     [Fact]
     public void AClickOnTheStartScreenStartsTheClockAtThree()
     {
          VacationScene.Build();
          // Without a click the game stays on the start screen with the clock stopped; the single
          // click frame then moves it on.
          Frames(10);
          Assert.True(Shown(AccessHelper.GameGUI.GetStartViewController()));
          Assert.False(Clock.Running);

          Frames(1, true);

          Assert.Equal(GameScript.GameState.TIME_ADVANCE, Game.CurrentState);
          Assert.False(Shown(AccessHelper.GameGUI.GetStartViewController()));
          Assert.True(Clock.Running);
          Assert.Equal((3, 0), (Clock.Hours, Clock.Minutes));
     }

     [Fact]
     public void TheClockDrawsHandsAndTheWindowPictureByHour()
     {
          StartDay();
          TimeAdvanceViewController view = AccessHelper.GameGUI.GetTimeAdvanceViewController();
          // int.MaxValue keeps any event from starting while the clock is watched.
          view.MinutesToNextEvent = int.MaxValue;

          // 4:30 is 4.5 hours on a 12-hour dial, 4.5 × 30 = 135 degrees, and 30 minutes is half a
          // turn, 180 degrees; the hands turn with negative z.
          Frames(90);
          Assert.Equal((4, 30), (Clock.Hours, Clock.Minutes));
          Assert.Equal(-135, view.HourHand.localRotation.eulerAngles.z);
          Assert.Equal(-180, view.MinuteHand.localRotation.eulerAngles.z);

          // Each hour is one where the expected picture differs from the previous one, so the
          // picture changes somewhere between 5 and 6, between 6 and 9, and between 9 and 15.
          string[] windows = { "Night", "EarlyMorning", "Morning", "Day" };
          int[] hours = { 5, 6, 9, 15 };
          for(int i = 0; i < hours.Length; i++)
          {
               Clock.Hours = hours[i];
               Frames(1);
               Assert.Equal(windows[i], view.Window.sprite.name);
          }
          Clock.Minutes = 59;
          // The frame moves the clock one minute, from 15:59 to 16:00, so the hour hand stands on
          // 4 of the dial: 4 × 30 = 120, read as -120.
          Frames(1);
          Assert.Equal(-120, view.HourHand.localRotation.eulerAngles.z);
     }

     [Fact]
     public void TheMorningEventComesOnceThenOtherRootEvents()
     {
          StartDay();

          // Up to 2000 frames, about 33 game hours at one minute per frame, wait for the first
          // event; the loop stops as soon as the state leaves TIME_ADVANCE.
          for(int i = 0; i < 2000 && Game.CurrentState == GameScript.GameState.TIME_ADVANCE; i++)
               Frames(1);
          Assert.Equal(GameScript.GameState.EVENT, Game.CurrentState);
          // The morning event is expected between 7 and 11 o'clock, with the clock stopped while
          // it is shown and the next event set 40 to 120 minutes away.
          Assert.InRange(Clock.Hours, 7, 11);
          Assert.Equal("Room service", Text(EventView, "BGPanel/EventPanel/TitlePanel/TitleText"));
          Assert.False(Clock.Running);
          Assert.InRange(AccessHelper.GameGUI.GetTimeAdvanceViewController().MinutesToNextEvent, 40, 120);

          // After this choice the next root event must not be Room service again, so the morning
          // event comes only once.
          Choose("Send it back and sleep in");
          for(int i = 0; i < 2000 && Game.CurrentState == GameScript.GameState.TIME_ADVANCE; i++)
               Frames(1);
          Assert.Equal(GameScript.GameState.EVENT, Game.CurrentState);
          Assert.InRange(Clock.Hours, 10, 22);
          Assert.NotEqual("Room service", Text(EventView, "BGPanel/EventPanel/TitlePanel/TitleText"));
     }

     [Fact]
     public void TheEventViewShowsTitleDescriptionPictureAndOneButtonPerAction()
     {
          StartDay();
          ShowEvent("doorbell");
          // doorbell then beach: the beach event must replace the doorbell's buttons rather than
          // add to them, since exactly two are expected.
          ShowEvent("beach");

          Assert.Equal("The beach", Text(EventView, "BGPanel/EventPanel/TitlePanel/TitleText"));
          Assert.Equal("The sun is high and the sea is warm.", Text(EventView, "BGPanel/EventPanel/DescriptionText"));
          Assert.Equal("beach", EventView.transform.Find("BGPanel/EventImage").GetComponent<Image>().sprite.name);
          List<Button> buttons = Buttons(EventView.transform.Find("BGPanel/EventPanel/ActionPanel"));
          Assert.Equal(new[] { "Swim", "Sunbathe" }, buttons.Select(b => Text(b, "Text")));
          Assert.True(Shown(EventView));

          ShowEvent("lunch");
          // For lunch the image is expected to show the sprite named 404 rather than one named
          // after the event.
          Assert.Equal("404", EventView.transform.Find("BGPanel/EventImage").GetComponent<Image>().sprite.name);
     }

     [Fact]
     public void ActionCausesChangeNeedsAndMoney()
     {
          StartDay();
          // From hunger 50, breakfast brings it to 80 and money to 85; lunch then brings hunger to
          // 100 and money from 85 to 65.
          Player.Hunger = 50;

          ShowEvent("breakfast");
          Choose("Eat it all");
          Assert.Equal((80f, 85f), (Player.Hunger, Player.Money));

          ShowEvent("lunch");
          Choose("Order the catch of the day");
          Assert.Equal((100f, 65f), (Player.Hunger, Player.Money));

          ShowEvent("doorbell");
          // The doorbell choice logs to standard error, hence errors set to true.
          string log = Output(() => Choose("Hide your valuables and wait"), true);
          Assert.Contains("hide_valuables called", log);
          Assert.Contains("test1:doorbell, and test2:ignored", log);
          Assert.Equal(90f, Player.Happiness);

          CultureInfo culture = CultureInfo.CurrentCulture;
          // de-DE writes decimals with a comma, so the amount 2.5 in TestEvent must be parsed
          // regardless of the current culture for health to fall from 100 to 97.5.
          CultureInfo.CurrentCulture = new CultureInfo("de-DE");
          try
          {
               ShowEvent("broken");
               Choose("Go");
          }
          finally
          {
               CultureInfo.CurrentCulture = culture;
          }
          Assert.Equal(97.5f, Player.Health);

          ShowEvent("thief");
          Choose("Shout after him");
          // The thief is expected to leave no money, whatever was left before.
          Assert.Equal(0f, Player.Money);
     }

     [Fact]
     public void ActionEffectsSteerTheEventFlow()
     {
          StartDay();

          ShowEvent("beach");
          Choose("Sunbathe");
          Assert.Equal("Sunburn", Text(EventView, "BGPanel/EventPanel/TitlePanel/TitleText"));
          Assert.Single(Buttons(EventView.transform.Find("BGPanel/EventPanel/ActionPanel")));

          Choose("Buy some lotion");
          Assert.Equal(GameScript.GameState.TIME_ADVANCE, Game.CurrentState);
          Assert.False(Shown(EventView));

          HashSet<string> haggles = new HashSet<string>();
          // Haggle leads to one of two events at random; fifty tries are expected to reach both.
          for(int i = 0; i < 50; i++)
          {
               ShowEvent("market");
               Choose("Haggle");
               haggles.Add(Text(EventView, "BGPanel/EventPanel/TitlePanel/TitleText"));
          }
          Assert.Equal(new HashSet<string> { "A bargain", "No deal" }, haggles);

          ShowEvent("doorbell");
          Choose("Open the door");
          Assert.Contains(Text(EventView, "BGPanel/EventPanel/TitlePanel/TitleText"), new[] { "The neighbour", "A thief" });

          ShowEvent("broken");
          // hide_event_view alone hides the view but leaves the state at EVENT, unlike the lotion
          // choice, which returns to TIME_ADVANCE.
          Choose("Hide");
          Assert.False(Shown(EventView));
          Assert.Equal(GameScript.GameState.EVENT, Game.CurrentState);
     }

     [Fact]
     public void BarsFollowTheNeedsAndANeedAtZeroLoses()
     {
          StartDay();
          Player.Health = 60;
          Frames(1);
          // Health 60 is drawn as a bar 30 wide, half the value, compared to three decimal places.
          Assert.Equal(30, Player.HealthBar.sizeDelta.x, 3);
          Assert.Equal(GameScript.GameState.TIME_ADVANCE, Game.CurrentState);

          // A single need at 0 is enough to lose, on the very next frame.
          Player.Energy = 0;
          Frames(1);

          Assert.Equal(GameScript.GameState.LOSE, Game.CurrentState);
          Assert.True(Shown(AccessHelper.GameGUI.GetLoseViewController()));
          Assert.False(Shown(AccessHelper.GameGUI.GetTimeAdvanceViewController()));
     }

     [Fact]
     public void TheDayIsWonAtOneMinuteToMidnight()
     {
          StartDay();
          AccessHelper.GameGUI.GetTimeAdvanceViewController().MinutesToNextEvent = int.MaxValue;
          Clock.Hours = 23;
          Clock.Minutes = 57;

          // From 23:57 the first frame gives 23:58, still TIME_ADVANCE, and the second gives
          // 23:59, the winning minute.
          Frames(1);
          Assert.Equal(GameScript.GameState.TIME_ADVANCE, Game.CurrentState);
          Frames(1);

          Assert.Equal(GameScript.GameState.WIN, Game.CurrentState);
          Assert.True(Shown(AccessHelper.GameGUI.GetWinViewController()));
     }

     [Fact]
     public void RestartBringsBackTheStartScreenWithFullNeedsAndTheSameMoney()
     {
          StartDay();
          // Hunger 0 loses at once; the money set before it is expected to survive Restart while
          // every need goes back to 100.
          Player.Money = 40;
          Player.Hunger = 0;
          Frames(1);
          Assert.Equal(GameScript.GameState.LOSE, Game.CurrentState);

          Click(AccessHelper.GameGUI.GetLoseViewController().transform, "Restart");

          Assert.Equal(GameScript.GameState.START_SCREEN, Game.CurrentState);
          Assert.True(Shown(AccessHelper.GameGUI.GetStartViewController()));
          Assert.False(Shown(AccessHelper.GameGUI.GetLoseViewController()));
          Assert.Equal((100f, 100f, 100f, 100f, 40f), (Player.Health, Player.Happiness, Player.Hunger, Player.Energy, Player.Money));
          Assert.Equal((false, 3, 0), (Clock.Running, Clock.Hours, Clock.Minutes));
     }

     [Fact]
     public void MusicPlaysWithTheSceneAndEventSoundsPlay()
     {
          // The music starts in the first frame of a new scene, so Build and that frame are
          // captured together.
          Assert.Contains("(sound: theme)", Output(() => { VacationScene.Build(); Frames(1); }));

          Frames(10);
          Assert.Equal("(sound: doorbell)", Output(() => ShowEvent("doorbell")).Trim());
          // Not every event has a sound: beach prints nothing at all.
          Assert.Equal("", Output(() => ShowEvent("beach")));
     }

     [Fact]
     public void DebugButtonsLogShowAnEventAndRingTheDoorbell()
     {
          StartDay();
          Transform debug = AccessHelper.GameGUI.GetGameGUI().transform.Find("DebugController");

          // HelloWorld logs to standard error, hence errors set to true.
          Assert.Contains("Hello world!", Output(() => Click(debug, "HelloWorld"), true));

          Click(debug, "TestEvents");
          Assert.True(Shown(EventView));
          string title = Text(EventView, "BGPanel/EventPanel/TitlePanel/TitleText");
          Assert.Contains(title, new[] { "Room service", "The beach", "The market", "The doorbell", "Lunch" });

          Assert.Contains("(sound: doorbell)", Output(() => Click(debug, "TestRandomization")));
     }

     [Fact]
     public void ViewsShowAndHideTheirChildren()
     {
          VacationScene.Build();
          WinViewController view = AccessHelper.GameGUI.GetWinViewController();

          // ToggleShowView turns every child on and then off again; ShowViewRestricted(true, list)
          // shows all children except those named in the list.
          view.ToggleShowView();
          Assert.True(view.transform.Find("Text").gameObject.activeSelf && view.transform.Find("Restart").gameObject.activeSelf);
          view.ToggleShowView();
          Assert.False(Shown(view));

          view.ShowViewRestricted(true, new List<string> { "Restart" });
          Assert.True(view.transform.Find("Text").gameObject.activeSelf);
          Assert.False(view.transform.Find("Restart").gameObject.activeSelf);
     }

     [Fact]
     public void ACauseOrEffectNamingNoMethodIsLoggedAndTheOthersRun()
     {
          StartDay();
          ShowEvent("broken");

          // Money goes from 100 to 90 by decrease_money even though no_such_cause fails before it,
          // and event_finish still returns the game to TIME_ADVANCE after no_such_effect fails.
          string log = Output(() => Choose("Go"), true);

          Assert.Contains("Failed to make a CauseCall against method:no_such_cause", log);
          Assert.Contains("Failed to make a EffectCall against method:no_such_effect", log);
          Assert.Equal(90f, Player.Money);
          Assert.Equal(GameScript.GameState.TIME_ADVANCE, Game.CurrentState);
     }
}
