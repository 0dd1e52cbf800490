/*
 * Shows one event. It looks the event up by id, sets the image, title and description, plays the
 * event's sfx, and builds one button per action from the ActionButton prefab. A click runs every
 * cause of the chosen action and then every effect. Each one is found by reflection, using its Id
 * as the name of a public static method on EventActionHandler.CauseCall or EffectCall, with its
 * argument values passed in list order. m_Event holds the event on screen and is what the click
 * handler reads.
 */
using UnityEngine;
using System;
using System.Reflection;

using UnityEngine.UI;

public class EventViewController : BaseView 
{     
     private Text m_TitleText;
     private Text m_DescriptionText;
     private Image m_EventImage;

     private RectTransform m_ActionPanelRectTransform;
     private GameObject m_ActionPanelGO;

     private Event m_Event;

     private void Awake()
     {
          // These fixed child paths must match the prefab hierarchy, or Awake throws.
          // Transform.Find also finds inactive children, so this works while the view is hidden.
          this.m_TitleText       = (Text) transform.Find("BGPanel/EventPanel/TitlePanel/TitleText").gameObject.GetComponent(typeof(Text));
          this.m_DescriptionText = (Text) transform.Find("BGPanel/EventPanel/DescriptionText").gameObject.GetComponent(typeof(Text));
          this.m_ActionPanelGO   = transform.Find("BGPanel/EventPanel/ActionPanel").gameObject;
          this.m_ActionPanelRectTransform = (RectTransform) m_ActionPanelGO.GetComponent(typeof(RectTransform));
          m_EventImage = transform.Find("BGPanel/EventImage").gameObject.GetComponent<Image>();
     }

     private void Update()
     {
     }

     public void StartEvent(string eventId)
     {

          // Clear old event action buttons
          foreach( Transform actionButton in m_ActionPanelGO.transform)
          {
               Debug.LogWarning("EventViewController::Destroying button->:" + actionButton.name);
               // Destroy is deferred until the end of the frame, so removing children while
               // iterating is allowed. The old buttons stay under the panel for the rest of this
               // frame.
               Destroy(actionButton.gameObject);
          } 


          m_Event = AccessHelper.Database
               .GetEventDB()
                    .GetEvent(eventId);

          // When the id is unknown, the old buttons are already gone, the previous title, text and
          // image stay on screen, and m_Event is null.
          if(m_Event == null)
          {
               Debug.Log("Event is not existing");
               return;
          }

          // Screen is a sprite path under Resources/events/images. If it is missing, the "404"
          // sprite there is used.
          var eventImage = Resources.Load<Sprite>("events/images/" + m_Event.Screen);
          if(eventImage== null)
          {
               Debug.Log("No sprite available");
               eventImage = Resources.Load<Sprite>("events/images/404");
          }
          m_EventImage.sprite = eventImage;

          // An event with no sfx plays no sound.
          if(m_Event.sfx != null)
               AccessHelper.Audio.EventAudioPlayer().PlayEffect(m_Event.sfx);

          Debug.Log("EventViewController::StartEvent() called with-> event:" + m_Event.ToString());

          m_TitleText.text  = m_Event.Title;
          m_DescriptionText.text = m_Event.Description;


          int index = 0;
          foreach(EventAction ea in m_Event.ActionList)
          {
               var actionButtonGO = (GameObject) Instantiate(Resources.Load("prefabs/ActionButton"));
               
               // worldPositionStays false keeps the prefab's local layout values relative to the
               // panel instead of its world position.
               actionButtonGO.transform.SetParent(m_ActionPanelRectTransform, false);
               actionButtonGO.transform.localScale = new Vector3(1.0f,1.0f,1.0f);

               var actionButton = actionButtonGO.GetComponent<Button>();

               actionButton.GetComponentInChildren<Text>().text = ea.Title;

               Debug.Log("Adding listener: Current index:" + index.ToString());
               //make local copy of the loop iterator variable index.
               int tempActionIndex = index;

               //bind the local variable in an anonymous lambda method
               actionButton.onClick.AddListener( () => { ActionButtonClicked(tempActionIndex); });

               // index matches the action's position in ActionList, which is what
               // ActionButtonClicked uses to index into it.
               index++;
          }

          // ShowView(true) runs here, so starting an event shows the view even before GameScript
          // switches to EVENT.
          ShowView(true);
     }


     private void ActionButtonClicked(int actionIndex)
     {
          Debug.Log("ActionButton clicked->index:" + actionIndex.ToString());
          Debug.Log("Current event:" + m_Event.ToString());
          Debug.Log("Action causes:" + m_Event.ActionList[actionIndex].CauseList.Count.ToString());
          Debug.Log("Action effects:" + m_Event.ActionList[actionIndex].EffectList.Count.ToString());


          foreach(EventCause  cause in m_Event.ActionList[actionIndex].CauseList)
          {
               try
               {
                    Debug.Log("EventViewController::ActionButtonClicked() -> Calling method:" + cause.Id);

                    // GetMethod finds only public members. An unknown name yields null, and Invoke
                    // then throws NullReferenceException, which is caught and logged so that only
                    // that cause is skipped. Only that exception type is caught: a wrong argument
                    // count or type makes Invoke throw another exception, which ends this handler
                    // and skips the remaining causes and effects.
                    MethodInfo info = typeof(EventActionHandler.CauseCall).GetMethod(cause.Id);
                    // When there are no arguments GetArgArray returns null, and Invoke accepts
                    // null for a method with no parameters.
                    object[] list = cause.GetArgArray();
                    info.Invoke(null, list);
                    
               }
               catch(NullReferenceException ex)
               {
                    Debug.Log("Failed to make a CauseCall against method:" + cause.Id + ", details:" + ex.ToString());
               }
          }
          
          // Effects run only after every cause of the action has run.
          foreach(EventEffect  effect in m_Event.ActionList[actionIndex].EffectList)
          {
               try
               {
                    Debug.Log("EventViewController::ActionButtonClicked() -> Calling method:" + effect.Id);

                    MethodInfo info = typeof(EventActionHandler.EffectCall).GetMethod(effect.Id);
                    object[] list = effect.GetArgArray();

                    info.Invoke(null, list);
               }
               catch(NullReferenceException ex)
               {
                    Debug.Log("Failed to make a EffectCall against method:" + effect.Id + ", details:" + ex.ToString());
               }
          }


     }
}
