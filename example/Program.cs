using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scene and does the engine's part in the console. Frames run at a fixed
/// step; while time advances one line is printed each game hour; whenever the game waits for the
/// player, the visible views are printed and one line is read: a number clicks that button, an
/// empty line is a mouse click, q or the end of input quits.
/// </summary>
public static class Program
{
     public static void Main()
     {
          VacationScene.Build();

          GameScript gameScript = AccessHelper.GameLogic.GetGameScript();
          VacationTime clock = AccessHelper.GameLogic.GetVacationTime();
          bool mouseButton = false;
          bool started = false;
          int lastHour = -1;

          while(true)
          {
               Engine.RunFrame(VacationScene.FrameStep, mouseButton);
               mouseButton = false;

               if(gameScript.CurrentState == GameScript.GameState.TIME_ADVANCE)
               {
                    if(clock.Hours != lastHour)
                    {
                         lastHour = clock.Hours;
                         PrintHour(clock);
                    }
                    continue;
               }

               // The game waits from the first state that GameScript sets, which shows the start view.
               started = started || AccessHelper.GameGUI.GetStartViewController().transform.Find("Text").gameObject.activeSelf;
               if(!started)
                    continue;

               Console.WriteLine("== " + gameScript.CurrentState);
               List<Button> buttons = new List<Button>();
               PrintVisible(AccessHelper.GameGUI.GetGameGUI().transform, buttons);
               Console.Write("> ");

               string line = Console.ReadLine();
               if(line == null || line.Trim() == "q")
                    return;
               if(line.Trim() == "")
                    mouseButton = true;
               else if(int.TryParse(line, out int number) && number >= 1 && number <= buttons.Count)
                    buttons[number - 1].onClick.Invoke();
          }
     }

     private static void PrintHour(VacationTime clock)
     {
          TimeAdvanceViewController view = AccessHelper.GameGUI.GetTimeAdvanceViewController();
          PlayerState player = AccessHelper.GameStates.GetPlayerState();
          Console.WriteLine(string.Format("{0:00}:{1:00}  window {2}  hands {3}/{4}  health {5} hunger {6} energy {7} happiness {8}  (money {9})",
               clock.Hours, clock.Minutes, view.Window.sprite.name,
               view.HourHand.localRotation.eulerAngles.z, view.MinuteHand.localRotation.eulerAngles.z,
               player.HealthBar.sizeDelta.x, player.HungerBar.sizeDelta.x, player.EnergyBar.sizeDelta.x, player.HappinessBar.sizeDelta.x,
               player.Money));
     }

     /// <summary>
     /// Prints the texts, pictures and buttons of the visible children, numbering the buttons.
     /// </summary>
     private static void PrintVisible(Transform parent, List<Button> buttons)
     {
          foreach(Transform child in parent)
          {
               if(!child.gameObject.activeSelf)
                    continue;

               Button button = child.GetComponent<Button>();
               Text text = child.GetComponent<Text>();
               Image image = child.GetComponent<Image>();
               if(button)
               {
                    buttons.Add(button);
                    Console.WriteLine("  [" + buttons.Count + "] " + child.GetComponentInChildren<Text>().text);
                    continue;
               }
               if(text && text.text != "")
                    Console.WriteLine("  " + text.text);
               if(image && image.sprite)
                    Console.WriteLine("  (picture: " + image.sprite.name + ")");
               PrintVisible(child, buttons);
          }
     }
}
