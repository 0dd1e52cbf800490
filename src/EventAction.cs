/*
 * One choice inside an event: a button title, plus the causes and effects that run when the button
 * is clicked.
 */
using System;
using System.Collections.Generic;


[System.Serializable]
public class EventAction
{
    
     public string Id;
     public string Title;
     public List<EventCause> CauseList = new List<EventCause>();
     public List<EventEffect> EffectList = new List<EventEffect>();
}
