/*
 * Assembles in code the whole scene that the scripts and the console start expect, then registers
 * the ActionButton template as an asset. Engine.Clear runs first so a repeated Build, as every
 * test makes, starts empty. Next the event data is parsed from events.xml beside the program and
 * handed to an EventDB. Then come the game-state scripts, the GUI views with the child names that
 * the lookups and tests follow, the debug buttons and the audio objects. Every UI object goes
 * through Child, so each gets a RectTransform before it is parented.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scene that the engine would load: the objects and fields that the scripts
/// look up, the EventData asset from events.xml, and the ActionButton prefab.
/// </summary>
public static class VacationScene
{
     /// <summary>
     /// Seconds of one frame; a game minute is shorter, so one passes every frame.
     /// </summary>
     public const float FrameStep = 0.02f;

     public static void Build()
     {
          // Clear comes first so that a second Build, as each test makes, starts with no objects,
          // coroutines or assets left from the previous scene.
          Engine.Clear();

          EventData eventData = ScriptableObject.CreateInstance<EventData>();
          // The path is taken from the program's base directory, not the working directory; a
          // missing file makes File.ReadAllText throw here.
          eventData.PopulateEventList(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/events/events.xml")));
          new GameObject("Database").AddComponent<EventDB>().eventData = eventData;

          GameObject gameStates = new GameObject("GameStates");
          PlayerState playerState = gameStates.AddComponent<PlayerState>();
          VacationTime clock = gameStates.AddComponent<VacationTime>();
          // Half a frame step per game minute; the clock test expects 90 frames to move the clock
          // from 3:00 to 4:30, one minute per frame.
          clock.MinuteLength = FrameStep / 2;
          GameScript gameScript = gameStates.AddComponent<GameScript>();
          gameScript.Clock = clock;

          Transform gameGUI = new GameObject("GameGUI").transform;

          StartViewController startView = View<StartViewController>(gameGUI, "StartView");
          // The child must be named Text: Program decides that the game has started waiting by
          // finding Text under the start view and checking that it is active.
          Label(startView.transform, "Text", "A day of vacation. Click to begin.");

          TimeAdvanceViewController timeView = View<TimeAdvanceViewController>(gameGUI, "TimeAdvanceView");
          timeView.HourHand = Child(timeView.transform, "HourHand").transform;
          timeView.MinuteHand = Child(timeView.transform, "MinuteHand").transform;
          timeView.Window = Child(timeView.transform, "Window").AddComponent<Image>();
          // Resources.Load gives null when no window/Night.* file lies beside the program, so a
          // missing picture leaves this sprite null.
          timeView.Night = Resources.Load<Sprite>("window/Night");
          timeView.EarlyMorning = Resources.Load<Sprite>("window/EarlyMorning");
          timeView.Morning = Resources.Load<Sprite>("window/Morning");
          timeView.Day = Resources.Load<Sprite>("window/Day");
          // The need bars sit under the time-advance view, so they are shown and hidden with it;
          // the as-cast succeeds because Child always adds a RectTransform.
          playerState.HealthBar = Child(timeView.transform, "HealthBar").transform as RectTransform;
          playerState.HungerBar = Child(timeView.transform, "HungerBar").transform as RectTransform;
          playerState.EnergyBar = Child(timeView.transform, "EnergyBar").transform as RectTransform;
          playerState.HappinessBar = Child(timeView.transform, "HappinessBar").transform as RectTransform;

          EventViewController eventView = View<EventViewController>(gameGUI, "EventView");
          // These names make the paths the tests read: BGPanel/EventPanel/TitlePanel/TitleText,
          // BGPanel/EventPanel/DescriptionText, BGPanel/EventPanel/ActionPanel and
          // BGPanel/EventImage.
          Transform background = Child(eventView.transform, "BGPanel").transform;
          Transform eventPanel = Child(background, "EventPanel").transform;
          Label(Child(eventPanel, "TitlePanel").transform, "TitleText", "");
          Label(eventPanel, "DescriptionText", "");
          // ActionPanel starts empty; the tests expect one button per action of the shown event to
          // appear in it.
          Child(eventPanel, "ActionPanel");
          Child(background, "EventImage").AddComponent<Image>();

          WinViewController winView = View<WinViewController>(gameGUI, "WinView");
          Label(winView.transform, "Text", "23:59, and you made it through the day. You win!");
          ButtonWith(winView.transform, "Restart", gameScript.Restart);

          LoseViewController loseView = View<LoseViewController>(gameGUI, "LoseView");
          Label(loseView.transform, "Text", "Your vacation is ruined. You lose.");
          ButtonWith(loseView.transform, "Restart", gameScript.Restart);

          // Each view is hidden before the first frame; the start test expects the start view to
          // be shown after ten frames, so it is the game that shows it.
          foreach(BaseView view in new BaseView[] { startView, timeView, eventView, winView, loseView })
               view.ShowView(false);

          // As a child of GameGUI, its buttons are printed by Program with the views, and the
          // tests reach it through Find("DebugController").
          DebugController debug = Child(gameGUI, "DebugController").AddComponent<DebugController>();
          ButtonWith(debug.transform, "HelloWorld", debug.HelloWorld);
          ButtonWith(debug.transform, "TestEvents", debug.TestEvents);
          ButtonWith(debug.transform, "TestRandomization", debug.TestRandomization);

          // The sound test expects "(sound: theme)" from the first frame of a new scene, from the
          // Music source that holds the theme clip.
          GameObject audio = new GameObject("Audio");
          audio.AddComponent<AudioSource>();
          audio.AddComponent<EventEffectAudio>();
          GameObject music = Child(audio.transform, "Music");
          music.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/music/theme");
          music.AddComponent<MusicPlayer>();

          // The template has the same shape as ButtonWith's buttons: a Button with a child Text.
          // Resources.Add takes it out of the scene roots, so it is neither printed nor run, while
          // copies made from it join the scene.
          GameObject actionButton = new GameObject("ActionButton");
          actionButton.AddComponent<RectTransform>();
          actionButton.AddComponent<Button>();
          Label(actionButton.transform, "Text", "");
          Resources.Add("prefabs/ActionButton", actionButton);
     }

     /// <summary>
     /// The RectTransform must be added before SetParent: adding it replaces the plain Transform,
     /// and parenting first would leave the old Transform in the parent's children while the object
     /// points to the new one.
     /// </summary>
     private static GameObject Child(Transform parent, string name)
     {
          GameObject child = new GameObject(name);
          child.AddComponent<RectTransform>();
          child.transform.SetParent(parent, false);
          return child;
     }

     private static T View<T>(Transform parent, string name) where T : BaseView, new()
     {
          return Child(parent, name).AddComponent<T>();
     }

     private static void Label(Transform parent, string name, string text)
     {
          Child(parent, name).AddComponent<Text>().text = text;
     }

     /// <summary>
     /// The object and its Text child both take the label; the tests and Program find a button by
     /// the text of its child named Text.
     /// </summary>
     private static void ButtonWith(Transform parent, string label, Action onClick)
     {
          GameObject button = Child(parent, label);
          button.AddComponent<Button>().onClick.AddListener(onClick);
          Label(button.transform, "Text", label);
     }
}
