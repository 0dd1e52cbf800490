/// <summary>
/// Holds the static actions that event scripts call by name, with string arguments from the script.
/// CauseCall changes player stats on the shared player state from AccessHelper.GameStates: most
/// actions parse a decimal amount and add or subtract it, while remove_player_money sets Money to
/// zero outright. EffectCall steers event flow. It can set the game script's state to TIME_ADVANCE,
/// hide the event view, or start another event, given by id, picked at random from two ids, or
/// drawn from the event database by tag. Each action fetches what it needs through AccessHelper on
/// every call, so none of them keep state between calls.
/// </summary>
public static class EventActionHandler
{
    /// <summary>
    /// Cause actions read or change player state. Amounts arrive as strings from event scripts and
    /// are applied as signed deltas, which the PlayerState setters hold in 0..100.
    /// </summary>
    public static class CauseCall
    {
        public static void hide_valuables()
        {
            UnityEngine.Debug.Log("EventActionHandler.CauseCall.hide_valuables called!");
        }
        public static void remove_player_money()
        {
            // Assigning zero instead of subtracting a delta empties the balance whatever it held
            // before.
            AccessHelper.GameStates.GetPlayerState().Money = 0;
        }

        public static void decrease_health(string amountStr)
        {
            UnityEngine.Debug.Log("CauseCall:decrease_health"+ amountStr); 
            // float.Parse reads a dot as the decimal point on any system locale, and throws on null,
            // empty or malformed text, so a bad amount in an event script stops the action before
            // the stat changes.
            float amount = float.Parse(amountStr, System.Globalization.CultureInfo.InvariantCulture);
            // The parsed amount is a signed delta, so with Health at 80 the text "12.5" asks for
            // 67.5, while "-5" asks for 85.
            AccessHelper.GameStates.GetPlayerState().Health -= amount;
        }
        public static void increase_health(string amountStr)
        {
            UnityEngine.Debug.Log("CauseCall:increase_health" + amountStr);
            // With the invariant culture the comma is a thousands separator that float.Parse
            // accepts by default, so a script amount of "2,5" parses as 25, not 2.5, in every
            // action here.
            float amount = float.Parse(amountStr, System.Globalization.CultureInfo.InvariantCulture);
            AccessHelper.GameStates.GetPlayerState().Health += amount;

        }
        public static void decrease_happiness(string amountStr)
        {
            UnityEngine.Debug.Log("CauseCall:degrease_happiness" + amountStr);
            float amount = float.Parse(amountStr, System.Globalization.CultureInfo.InvariantCulture);
            AccessHelper.GameStates.GetPlayerState().Happiness -= amount;
        }
        public static void increase_happiness(string amountStr)
        {
            UnityEngine.Debug.Log("CauseCall:increase_happiness" + amountStr);
            float amount = float.Parse(amountStr, System.Globalization.CultureInfo.InvariantCulture);
            AccessHelper.GameStates.GetPlayerState().Happiness += amount;
        }
        public static void increase_energy(string amountStr)
        {
            UnityEngine.Debug.Log("CauseCall:increase_energy"+ amountStr);
            float amount = float.Parse(amountStr, System.Globalization.CultureInfo.InvariantCulture);
            AccessHelper.GameStates.GetPlayerState().Energy += amount;
        }
        public static void decrease_energy(string amountStr)
        {
            UnityEngine.Debug.Log("CauseCall:decrease_energy"+ amountStr);
            float amount = float.Parse(amountStr, System.Globalization.CultureInfo.InvariantCulture);
            AccessHelper.GameStates.GetPlayerState().Energy -= amount;
        }
        public static void increase_hunger(string amountStr)
        {
            UnityEngine.Debug.Log("CauseCall:increase_hunger" + amountStr);
            float amount = float.Parse(amountStr, System.Globalization.CultureInfo.InvariantCulture);
            AccessHelper.GameStates.GetPlayerState().Hunger += amount;
        }
        public static void decrease_hunger(string amountStr)
        {
            UnityEngine.Debug.Log("CauseCall:decrease_hunger" + amountStr);
            float amount = float.Parse(amountStr, System.Globalization.CultureInfo.InvariantCulture);
            AccessHelper.GameStates.GetPlayerState().Hunger -= amount;
        }
        public static void increase_money(string amountStr)
        {
            UnityEngine.Debug.Log("CauseCall:increase_money" + amountStr);
            float amount = float.Parse(amountStr, System.Globalization.CultureInfo.InvariantCulture);
            // Money takes the same float delta as the stats, so fractional amounts such as "0.5"
            // are applied as written.
            AccessHelper.GameStates.GetPlayerState().Money += amount;
        }
        public static void decrease_money(string amountStr)
        {
            UnityEngine.Debug.Log("CauseCall:decrease_money" + amountStr);
            float amount = float.Parse(amountStr, System.Globalization.CultureInfo.InvariantCulture);
            AccessHelper.GameStates.GetPlayerState().Money -= amount;
        }

        public static void log_call(string test1, string test2)
        {
            UnityEngine.Debug.Log("log_call was called, with test1:"+test1+", and test2:"+test2);
        }
    }
    public static class EffectCall
    {
        public static void event_finish()
        {
            // Only the game script's state changes here; the event view stays as it is unless
            // hide_event_view is also called.
            AccessHelper.GameLogic.GetGameScript().CurrentState = GameScript.GameState.TIME_ADVANCE;
        }
        public static void hide_event_view()
        {
            AccessHelper.GameGUI.GetEventViewController().ShowView(false);
        }

        public static void jump_to_event(string event_id)
        {
            // The script's id string goes to StartEvent as is, with no check in this method.
            AccessHelper.GameGUI.GetEventViewController().StartEvent(event_id);
        }

        public static void jump_to_random_n2(string eventId1, string eventId2)
        {
            UnityEngine.Debug.Log("jump_to_random_n2 called id1:" + eventId1 + ", id2:" + eventId2);
            // UnityEngine.Random.value lies in 0..1 with both ends included, so values above 0.5
            // pick eventId1 and values from 0 to 0.5 pick eventId2, about an even split.
            if (UnityEngine.Random.value > 0.5)
            {
                AccessHelper.GameGUI.GetEventViewController().StartEvent(eventId1);
            }
            else
            {
                AccessHelper.GameGUI.GetEventViewController().StartEvent(eventId2);
            }
        }

        public static void random_tagged_event(string tag)
        {
            UnityEngine.Debug.Log("RANDOM TAGGED EVENT");
            // GetRandomEvent throws when no event carries the tag, so the result is never null here.
            Event nextEvent = AccessHelper.Database.GetEventDB().GetRandomEvent(tag);
            // Only the drawn event's Id is passed on, so a tagged jump starts its event through
            // the same StartEvent call as jump_to_event.
            AccessHelper.GameGUI.GetEventViewController().StartEvent(nextEvent.Id);
        }
    }

}
