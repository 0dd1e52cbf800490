/*
 * Base class for UI views that hide or show their content by toggling the active state of each
 * direct child. The view object itself stays active, so its scripts keep running and AccessHelper
 * can still find it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseView : MonoBehaviour 
{
     public bool showView = false;
     public bool visibleFromStart = false;


     // Use this for initialization
     void Start () 
     {
          ShowView(visibleFromStart);
     }

     /// <summary>
     /// Children whose names appear in restrictedGOList are left in whatever state they are in.
     /// Name matching is exact.
     /// </summary>
     public void ShowViewRestricted(bool show, List<string> restrictedGOList)
     {
         foreach (Transform t in transform)
         {            
             if(restrictedGOList.Contains(t.name) == false)
               t.gameObject.SetActive(show); 
         }
     }

     public void ShowView(bool show)
     {
         foreach (Transform t in transform)
         {

            t.gameObject.SetActive(show); 
         }
     }

     public void ToggleShowView()
     {
          // showView changes only here, so it follows the toggles and is not updated by direct
          // calls to ShowView or ShowViewRestricted.
          showView = !showView;

          Debug.Log("Toggle:" + showView.ToString());

          ShowView( showView);
     }

}
