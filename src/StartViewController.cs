/*
 * The start screen: while the game is in START_SCREEN, pressing or holding the left mouse button
 * moves the game to TIME_ADVANCE and hides this view.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartViewController : BaseView 
{
     // Use this for initialization
     void Start () 
     {

     }
     
     // Update is called once per frame
     void Update () 
     {
          GameScript gameScript = AccessHelper.GameLogic.GetGameScript();

          if(gameScript.CurrentState == GameScript.GameState.START_SCREEN)
          {
               // GetMouseButton is true on every frame the button is held, but the state change
               // makes the outer check fail on the next frame, so the transition happens once.
               if(Input.GetMouseButton(0))
               {
                    gameScript.CurrentState = GameScript.GameState.TIME_ADVANCE;

                    ShowView(false);
               }
          }


     }
}
