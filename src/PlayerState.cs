/*
 * Holds the five player stats, each clamped to 0..100 by its property. Each frame it sets the game
 * to LOSE when any stat is 0 and sizes the bars for Health, Hunger, Energy and Happiness; Money
 * has no bar.
 */
using UnityEngine;

public class PlayerState : MonoBehaviour 
{
     /// <summary>
     /// These fields are public, so writes from the inspector or direct field writes skip the clamp
     /// in the properties.
     /// </summary>
     public float m_Health = 100.0f;
     public float m_Happiness = 100.0f;
     public float m_Hunger = 100.0f;
     public float m_Energy = 100.0f;
     public float m_Money = 100.0f;

     public RectTransform HealthBar;
     public RectTransform HungerBar;
     public RectTransform EnergyBar;
     public RectTransform HappinessBar;

     public float Health 
     {
          get {return m_Health; }
          set{ m_Health = Mathf.Clamp( value, 0.0f, 100.0f ); }
     }
     public float Happiness 
     {
          get {return m_Happiness; }
          set{ m_Happiness = Mathf.Clamp( value, 0.0f, 100.0f ); }
     }
     public float Hunger 
     {
          get {return m_Hunger; }
          set{ m_Hunger = Mathf.Clamp( value, 0.0f, 100.0f ); }
     }
     public float Energy 
     {
          get {return m_Energy; }
          set{ m_Energy = Mathf.Clamp( value, 0.0f, 100.0f ); }
     }
     public float Money 
     {
          get {return m_Money; }
          set{ m_Money = Mathf.Clamp( value, 0.0f, 100.0f ); }
     }

     private void Update()
     {
          // The exact == 0 test works because the clamp stores exactly 0 for any negative value. A
          // value such as 0.5 does not trigger it.
          if(Health == 0 || Happiness == 0 || Hunger == 0 || Energy == 0 || Money == 0)
          {
               AccessHelper.GameLogic.GetGameScript().CurrentState = GameScript.GameState.LOSE;
          }

          // Bar width is stat / 100 * 50 and the height is fixed at 20; for example, Health 40
          // gives a width of 20.
          HealthBar.sizeDelta = new Vector2((Health / 100) * 50, 20);
          HungerBar.sizeDelta = new Vector2((Hunger / 100) * 50, 20);
          EnergyBar.sizeDelta = new Vector2((Energy / 100) * 50, 20);
          HappinessBar.sizeDelta = new Vector2((Happiness / 100) * 50, 20);
    }

    /// <summary>
    /// Money is not reset here and keeps its current value.
    /// </summary>
    public void Reset()
    {
        Happiness = 100.0f;
        Hunger = 100.0f;
        Energy = 100.0f;
        Health = 100.0f;
    }
}
