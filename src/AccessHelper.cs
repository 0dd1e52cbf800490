/*
 * Finds fixed scene objects by name with GameObject.Find and reads components from them, one
 * nested static class per root object (Database, GameStates, GameGUI, GameLogic, Audio). Each
 * getter searches the scene again on every call and caches nothing, so callers in Update pay for a
 * scene search each frame. Most getters log a warning and return null when the lookup fails. The
 * Lose and Win view getters return whatever GetComponentInChildren gives, without logging.
 * GameLogic looks up the same "GameStates" object as GameStates, so GameScript, VacationTime and
 * PlayerState are all expected on or under that one object.
 */
using UnityEngine;

/// <summary>
/// Instead of using seralized references, this class can be used to get a hold of objects.
/// </summary>
/// 

public static class AccessHelper
{

     /// <summary>
     /// The EventDB is read from the "Database" object itself, not from its children.
     /// </summary>
     public static class Database
     {
          public static GameObject GetDatabase()
          {
               GameObject database = GameObject.Find("Database");

               // Unity's bool conversion of a UnityEngine.Object is false both for null and for a
               // destroyed object, so both cases take this branch.
               if(!database)
               {
                    Debug.LogWarning("AccessHelper: Failed to find Database object");
                    return null;
               }
               return database;
          }

          public static EventDB GetEventDB()
          {
               // GetComponent searches only the Database object itself, so an EventDB on a child
               // object is not found.
               EventDB eventDB = (EventDB) GetDatabase().GetComponent(typeof(EventDB));

               if(!eventDB)
               {
                    Debug.LogWarning("AccessHelper: Failed to retrieve Database->eventDB");
                    return null;
               }

               return eventDB;
          }
     }

     public static class GameStates
     {
          public static GameObject GetGameStates()
          {
               GameObject gameStates = GameObject.Find("GameStates");

               if(!gameStates)
               {
                    Debug.LogWarning("AccessHelper: Failed to find Database object");
                    return null;
               }
               return gameStates;
          }

          public static PlayerState GetPlayerState()
          {
               // PlayerState must sit directly on the "GameStates" object, because GetComponent
               // does not search children.
               PlayerState playerState = (PlayerState) GetGameStates().GetComponent(typeof(PlayerState));

               if(!playerState)
               {
                    Debug.LogWarning("AccessHelper: Failed to retrieve GameState->playerState");
                    return null;
               }

               return playerState;
          }
     }

     public static class GameGUI
     {
          public static GameObject GetGameGUI()
          {
               GameObject gameGUI = GameObject.Find("GameGUI");

               if(!gameGUI)
               {
                    Debug.LogWarning("AccessHelper: Failed to find GameGUI object");
                    return null;
               }
               return gameGUI;
          }

          public static EventViewController GetEventViewController()
          {
               // GetComponentInChildren searches the GameGUI object and its descendants and by
               // default skips inactive objects. BaseView.ShowView deactivates only a view's
               // children, so the controller objects stay active and can still be found while
               // hidden.
               EventViewController eventViewController = GetGameGUI().GetComponentInChildren<EventViewController>();

               if(!eventViewController)
               {
                    Debug.LogWarning("AccessHelper: Failed to retrieve GameGUI->eventViewController");
                    return null;
               }

               return eventViewController;
          }

          public static StartViewController GetStartViewController()
          {
               StartViewController viewController = GetGameGUI().GetComponentInChildren<StartViewController>();

               if(!viewController)
               {
                    Debug.LogWarning("AccessHelper: Failed to retrieve GameGUI->startViewController");
                    return null;
               }

               return viewController;
          }

          public static TimeAdvanceViewController GetTimeAdvanceViewController()
          {
               TimeAdvanceViewController viewController = GetGameGUI().GetComponentInChildren<TimeAdvanceViewController>();

               if(!viewController)
               {
                    Debug.LogWarning("AccessHelper: Failed to retrieve GameGUI->timeAdvanceViewController");
                    return null;
               }

               return viewController;
          }

          /// <summary>
          /// This getter and the Win getter skip the warning: they return null directly when no
          /// such controller exists.
          /// </summary>
          public static LoseViewController GetLoseViewController()
          {
               return GetGameGUI().GetComponentInChildren<LoseViewController>();
          }

          public static WinViewController GetWinViewController()
          {
               return GetGameGUI().GetComponentInChildren<WinViewController>();
          }
     }

     public static class GameLogic
     {
          public static GameObject GetGameLogic()
          {
               // This looks up "GameStates", the same name GameStates.GetGameStates uses, so both
               // groups resolve to one scene object.
               GameObject gameStates = GameObject.Find("GameStates");

               if(!gameStates)
               {
                    Debug.LogWarning("AccessHelper: Failed to find GameStates object");
                    return null;
               }
               return gameStates;
          }

          public static GameScript GetGameScript()
          {
               GameScript gameScript = GetGameLogic().GetComponentInChildren<GameScript>();

               if(!gameScript)
               {
                    Debug.LogWarning("AccessHelper: Failed to retrieve GameStates->GameScript");
                    return null;
               }

               return gameScript;
          }

          public static VacationTime GetVacationTime()
          {
               VacationTime vacationTime = GetGameLogic().GetComponentInChildren<VacationTime>();

               if(!vacationTime)
               {
                    Debug.LogWarning("AccessHelper: Failed to retrieve VacationTime");
                    return null;
               }

               return vacationTime;
          }
     }

     public static class Audio
     {
          
          /// <summary>
          /// The event effect player may be on the "Audio" object or on any active child of it.
          /// </summary>
          public static GameObject GetAudio()
          {
               GameObject audio = GameObject.Find("Audio");

               if(!audio)
               {
                    Debug.LogWarning("AccessHelper: Failed to find GameGUI object");
                    return null;
               }
               return audio;
          }

          public static EventEffectAudio EventAudioPlayer()
          {
               EventEffectAudio eventEffectAudio = GetAudio().GetComponentInChildren<EventEffectAudio>();

               if(!eventEffectAudio)
               {
                    Debug.LogWarning("AccessHelper: Failed to retrieve Audio->eventEffectAudio");
                    return null;
               }

               return eventEffectAudio;
          }
     }
     
}
