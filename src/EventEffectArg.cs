/*
 * A named argument for an effect. Only Value is passed on, in list order.
 */
using System;


[System.Serializable]
public class EventEffectArg
{
     public string Name;
     public string Value;
}
