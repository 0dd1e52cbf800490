using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown by GameScript on LOSE; its empty Start hides BaseView.Start.
/// </summary>
public class LoseViewController : BaseView 
{
     // Use this for initialization
     void Start () 
     {

     }
     
     // Update is called once per frame
     void Update () 
     {
     
     }
}
