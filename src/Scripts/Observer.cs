/*
 * Tracks which objects are inside each observer's trigger collider and raises events as they enter
 * and leave. A static map shared by all Observer components keys each observer's instance ID to a
 * dictionary of observed instance IDs, so repeated enters are ignored and an observer's entry is
 * dropped once nothing is left under it. On destruction the observer raises an unobserved event
 * for every object it still holds, then removes its entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceHostCostToCost {

	public class Observer : MonoBehaviour{
		
		/// <summary>
		/// Keys are observer instance IDs; each inner dictionary maps observed instance IDs to
		/// their objects.
		/// </summary>
		public static Dictionary<int, Dictionary<int, GameObject>> observerToObserved = new Dictionary<int, Dictionary<int, GameObject>>(); //observer ids to hashset of unique observed ids
		
		public event EventHandler ObservedObjectEvent;
		public event EventHandler UnobservedObjectEvent;
		
		public class ObservedObjectEventArgs : EventArgs
		{
			private GameObject observedObject;
			
			public ObservedObjectEventArgs (GameObject observedObj)
			{
				observedObject = observedObj;
			}
			
			public GameObject ObservedObject
			{
				get { return observedObject; }
			}
		}
		
		public class UnobservedObjectEventArgs : EventArgs
		{
			private GameObject unobservedObject;
			
			public UnobservedObjectEventArgs (GameObject unobservedObj)
			{
				unobservedObject = unobservedObj;
			}
			
			public GameObject UnobservedObject
			{
				get { return unobservedObject; }
			}
		}
		
		void Update()
		{
		}
		
		void OnTriggerEnter(Collider coll)
		{
			GameObject observer = this.gameObject;
			GameObject observed = coll.gameObject;
			
			Dictionary<int, GameObject> observers;
			if(observerToObserved.TryGetValue(observer.GetInstanceID (), out observers))
			{
				
				if(observers == null)
				{
					Debug.Log("observed set is null");
					return;
				}
					
				// A repeated enter for an object already observed returns before the event, so
				// each object is announced once until it exits.
				if(observers.ContainsKey(observed.GetInstanceID()))
				{
					return;
				}
				observers.Add(observed.GetInstanceID(), observed);
			}
			else
			{
				observers = new Dictionary<int, GameObject>();
				observers.Add(observed.GetInstanceID(), observed);
				observerToObserved.Add(observer.GetInstanceID(), observers);
			}
			if(ObservedObjectEvent != null)
			{
				// The sender is the observer's GameObject, and the args carry the entering object.
				ObservedObjectEvent(this.gameObject, new ObservedObjectEventArgs(coll.gameObject));
			}
		}
		
		void OnTriggerExit(Collider coll)
		{
			GameObject observer = this.gameObject;
			GameObject observed = coll.gameObject;
			
			Dictionary<int, GameObject> observers;
			if(observerToObserved.TryGetValue(observer.GetInstanceID(), out observers))
			{
				if(observers == null)
				{
					Debug.Log("observed set is null in trigger exit");
					return;
				}
				if(observers.ContainsKey(observed.GetInstanceID()))
				{
					observers.Remove(observed.GetInstanceID());
					// Removing the emptied dictionary lets the next enter take the create branch.
					if(observers.Count == 0)
						observerToObserved.Remove(observer.GetInstanceID ());
					
					if(UnobservedObjectEvent != null)
					{
						UnobservedObjectEvent(this.gameObject, new UnobservedObjectEventArgs(coll.gameObject));
					}
				}
			}
			else
			{
				Debug.Log("unobserving a not-observed object:" + observed.name);
			}
		}
		
		void OnDestroy()
		{
			Dictionary<int, GameObject> observers;
			if(observerToObserved.TryGetValue(gameObject.GetInstanceID(), out observers))
			{
				foreach(GameObject observed in observers.Values)
				{
					if(UnobservedObjectEvent != null)
					{
						// Listeners hear about every object still observed, as if each one had
						// exited.
						UnobservedObjectEvent(this.gameObject, new UnobservedObjectEventArgs(observed));
					}
				}
				observerToObserved.Remove(gameObject.GetInstanceID());
			}
		}
	}

}
