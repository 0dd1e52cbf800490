/*
 * A named argument for a cause. Only Value is passed on, in list order.
 */
using System;


[System.Serializable]
public class EventCauseArg
{
     public string Name;
     public string Value;
}
