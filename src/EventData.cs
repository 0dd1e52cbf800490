/*
 * A ScriptableObject that holds the parsed event list. PopulateEventList parses an XML string
 * whose root element's children are event elements. Each event needs the attributes id and root
 * and the child elements title, screen, description and actions; tag and sfx are optional. Each
 * action needs an id and a title, with optional causes and effects lists, and each cause or effect
 * has an id and parameter children with name and value attributes. New events are appended to
 * EventList and never replace it. If a required piece is missing, the call throws part way
 * through, and the events parsed before the failure stay in the list.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Xml;
using System;


public class EventData : ScriptableObject
{
     public List<Event> EventList = new List<Event>();      // List of all events


     public void PopulateEventList(string xmlData)
     {
          XmlDocument doc = new XmlDocument();
          // With no XmlResolver, the document does not fetch external DTDs or entities while
          // loading.
          doc.XmlResolver = null;
          doc.LoadXml(xmlData);
          XmlNode rootNode = doc.DocumentElement;

          // Every child node of the root is treated as an event element.
          foreach (XmlNode node in rootNode.ChildNodes)
          {
               Event e = new Event();

               Debug.Log("Event id:" + node.Attributes["id"].Value.ToString());

               e.Id = node.Attributes["id"].Value.ToString();
               // Convert.ToBoolean accepts "true" or "false" in any letter case; any other text
               // throws FormatException.
               e.RootEvent = Convert.ToBoolean(node.Attributes["root"].Value.ToString());

               // When tag or sfx is absent the field stays null. EventDB's tag matching and
               // EventViewController's sfx check depend on that.
               if(node.Attributes["tag"] != null)
               {
                    Debug.Log("The Event node Tag exist for id:" + e.Id);
                    e.tag = node.Attributes["tag"].Value.ToString();
               }

               if(node.Attributes["sfx"] != null)
               {
                    e.sfx = node.Attributes["sfx"].Value.ToString();
               }

               // SelectSingleNode with a bare name selects a direct child element. If it is
               // missing the result is null, and reading InnerText throws.
               e.Title = node.SelectSingleNode("title").InnerText.ToString();
               e.Screen = node.SelectSingleNode("screen").InnerText.ToString();
               e.Description = node.SelectSingleNode("description").InnerText.ToString();

               XmlNode actionsNode = node.SelectSingleNode("actions");

               // The actions element is required; an event with no actions needs an empty actions
               // element.
               foreach( XmlNode actionNode in actionsNode.ChildNodes)
               {
                    EventAction ea = createAction(actionNode);
                    e.ActionList.Add(ea);
               }

               EventList.Add(e);

          } 
     }

     private EventAction createAction(XmlNode actionNode)
     {
          EventAction ea = new EventAction();
          ea.Id = actionNode.Attributes["id"].Value.ToString();
          ea.Title = actionNode.SelectSingleNode("title").InnerText.ToString();
          Debug.Log("---->Creating action:" + actionNode.Attributes["id"].Value.ToString());
          // Lookup the causes
          createCauses(actionNode.SelectSingleNode("causes"), ea);
          // Both causes and effects may be absent: the helpers return early when given a null
          // node.
          createEffects(actionNode.SelectSingleNode("effects"), ea);

          return ea;

     }

     private void createCauses(XmlNode causesNode, EventAction action)
     {
          if(causesNode == null)
               return;

          foreach(XmlNode causeNode in causesNode.ChildNodes)
          {
               EventCause cause = new EventCause();
               // The cause id is later used as the name of a method looked up by reflection.
               cause.Id = causeNode.Attributes["id"].Value.ToString();

               // The order of the parameter elements becomes the argument order, because
               // GetArgArray ignores Name.
               foreach(XmlNode causeParamNode in causeNode.ChildNodes)
               {
                    EventCauseArg ecArg = new EventCauseArg();
                    ecArg.Name = causeParamNode.Attributes["name"].Value.ToString();
                    ecArg.Value = causeParamNode.Attributes["value"].Value.ToString();

                    cause.ArgumentList.Add(ecArg);
               }

               action.CauseList.Add(cause);
          }
     }

     private void createEffects(XmlNode effectsNode, EventAction action)
     {
          if(effectsNode == null)
               return;

          foreach(XmlNode effectNode in effectsNode.ChildNodes)
          {
               EventEffect effect = new EventEffect();
               Debug.Log("Code:" + effectNode.Attributes.ToString());
               // The effect id is likewise the method name invoked on
               // EventActionHandler.EffectCall.
               effect.Id = effectNode.Attributes["id"].Value.ToString();

               foreach(XmlNode effectParamNode in effectNode.ChildNodes)
               {
                    EventEffectArg eeArg = new EventEffectArg();
                    eeArg.Name = effectParamNode.Attributes["name"].Value.ToString();
                    eeArg.Value = effectParamNode.Attributes["value"].Value.ToString();

                    effect.ArgumentList.Add(eeArg);
               }

               action.EffectList.Add(effect);
          }
     }

}
