using System;
using System.Collections.Generic;


[System.Serializable]
public class EventCause
{
     /// <summary>
     /// Name of a public static method on EventActionHandler.CauseCall, called by reflection.
     /// </summary>
     public string Id;
     public List<EventCauseArg> ArgumentList = new List<EventCauseArg>();

     /// <summary>
     /// Returns an array of strings containing the arguments values
     /// NOTE: there is no name identification of the argument, it assumes
     /// that the XML arguments for cause are in the correct order
     /// </summary>
     public string[] GetArgArray()
     {
          // Returns null, not an empty array, when there are no arguments, which suits a
          // parameterless reflected call.
          int argLength = ArgumentList.Count;

          string[] arr = null;

          if(argLength > 0)
          {
               arr = new string[argLength];
               // Fills from the end; order matches ArgumentList, not the argument names.
               for(int i = argLength;--i>-1;)
               {
                    arr[i] = ArgumentList[i].Value;
               }
          }

          return arr;
     }

}
