/*
 * Keeps one static list of handler entries shared by every dispatcher. Each entry is keyed by the
 * registering object's concrete type name, an event id and a handler. DispatchEvent invokes every
 * matching handler, so any instance of a subclass fires handlers that were added through another
 * instance of the same subclass.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Security.Permissions;

public class EventDispatcher : MonoBehaviour {

	/// <summary>
	/// Being static, the list outlives individual objects and scene loads.
	/// </summary>
	private static ArrayList eventListContainer = new ArrayList();

	public EventDispatcher() {
	}

	/// <summary>
	/// Duplicates are not checked, so adding the same handler twice makes it run twice per
	/// dispatch.
	/// </summary>
	public void AddEventListener(CustomEvent eventName, EventHandler eve) {
		EventList listItem = new EventList();
		listItem.instanceName		= this.GetType().ToString();
		listItem.cEventName			= eventName;
		listItem.eHandler			= eve;
		eventListContainer.Add(listItem);
	}

	public void RemoveEventListener(CustomEvent eventName, EventHandler eve) {
		for(int i=0; i < eventListContainer.Count; i++) {
			EventList listItem = (EventList) eventListContainer[i];
			if(listItem.instanceName == this.GetType().ToString() &&
			   listItem.cEventName == eventName &&
			   listItem.eHandler == eve) {
				// Removing shifts the next item into index i, so i steps back to check it too.
				eventListContainer.Remove(listItem);
				i--;
			}
		}
	}

	// The list is static: a listener's handlers leave it when the listener is destroyed.
	protected void OnDestroy() {
		for(int i = eventListContainer.Count - 1; i >= 0; i--) {
			if(((EventList) eventListContainer[i]).eHandler.Target == this) eventListContainer.RemoveAt(i);
		}
	}

	public void DispatchEvent(CustomEvent eventName) {
		try{
			for(int i=0; i < eventListContainer.Count; i++) {
				EventList listItem = (EventList) eventListContainer[i];
				if(listItem.instanceName == this.GetType().ToString() &&
				   listItem.cEventName == eventName) {
					// The dispatching object is passed as sender.
					listItem.eHandler(this, EventArgs.Empty);
				}
			}
		} catch(InvalidCastException e){
			Debug.Log("error"+e.Source);
		}
	}
}
