/*
 * Controls game flow as a state machine. Setting CurrentState shows and hides the views that
 * belong to the new state, starts or stops the VacationTime clock, and then records the state.
 * Start enters START_SCREEN through a coroutine after 0.1 seconds of game time, so the first
 * switch does not happen in the same frame as Start. Other scripts (StartViewController,
 * TimeAdvanceViewController, PlayerState) read and set CurrentState to drive the transitions.
 */
using UnityEngine;
using System.Collections;

public class GameScript : MonoBehaviour 
{
     public enum GameState
     {
          START_SCREEN,
          TIME_ADVANCE,
          EVENT,
          LOSE,
          WIN
     }

     public VacationTime Clock;
     public float ResultDelay;

     private GameState m_State;
     public GameState CurrentState 
     {
          get 
          {
               return m_State; 
          } 
          set
          {
               // The side effects run on every assignment, even when the value equals the current
               // state. For example, PlayerState sets LOSE every frame while a stat is zero, so
               // the LOSE branch repeats each frame.
               switch(value)
               {
                    case GameState.START_SCREEN:

                         // Reset also stops the clock and sets it back to day 0, 03:00.
                         Clock.Running = false;
                         Clock.Reset();

                         // Resetting the time view draws a new delay before the first event and
                         // clears the once-only "morning" tag state.
                         AccessHelper.GameGUI.GetTimeAdvanceViewController().Reset();
                         AccessHelper.GameGUI.GetStartViewController().ShowView(true);
                         AccessHelper.GameGUI.GetTimeAdvanceViewController().ShowView(false);
                         AccessHelper.GameGUI.GetWinViewController().ShowView(false);
                         AccessHelper.GameGUI.GetLoseViewController().ShowView(false);
                         break;
                    case GameState.TIME_ADVANCE:
                         AccessHelper.GameGUI.GetStartViewController().ShowView(false);
                         AccessHelper.GameGUI.GetEventViewController().ShowView(false);
                         AccessHelper.GameGUI.GetTimeAdvanceViewController().ShowView(true);

                         Clock.Running = true;

                         break;
                    // The event view's content is filled by StartEvent before this state is set.
                    case GameState.EVENT:
                         AccessHelper.GameGUI.GetEventViewController().ShowView(true);
                         AccessHelper.GameGUI.GetTimeAdvanceViewController().ShowView(false);

                         Clock.Running = false;
                         break;
                    // WIN and LOSE leave Clock.Running unchanged.
                    case GameState.WIN:
                         AccessHelper.GameGUI.GetEventViewController().ShowView(false);
                         AccessHelper.GameGUI.GetTimeAdvanceViewController().ShowView(false);
                         AccessHelper.GameGUI.GetWinViewController().ShowView(true);
                         break;
                    case GameState.LOSE:
                         AccessHelper.GameGUI.GetEventViewController().ShowView(false);
                         AccessHelper.GameGUI.GetTimeAdvanceViewController().ShowView(false);
                         AccessHelper.GameGUI.GetLoseViewController().ShowView(true);
                         break;

               }

               Debug.Log("GAME STATE CHANGED " + value);
               // The state is stored after the side effects, so anything that reads CurrentState
               // during the switch still sees the previous state.
               m_State = value; 
          }
     }
     
     private IEnumerator ChangeState(GameState state, float delay)
     {
          yield return new WaitForSeconds(delay);
          CurrentState = state;
     } 

	// Use this for initialization
	void Start () 
     {
          StartCoroutine( ChangeState(GameState.START_SCREEN, 0.1f) );
     }
     
	// Update is called once per frame
	void Update () 
     {
     
     }

     public void Restart()
     {
          // The state switch runs first, and then the player stats are reset.
          CurrentState = GameState.START_SCREEN;
          AccessHelper.GameStates.GetPlayerState().Reset();
     }
}
