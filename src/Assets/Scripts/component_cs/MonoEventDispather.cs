/*
 * Gives a MonoBehaviour one string-keyed event, which dispatchEvent raises synchronously for its
 * subscribers.
 */
using UnityEngine;

public class MonoEventDispather : MonoBehaviour {
	public delegate void EventListener(string str, object sender);
	public event EventListener eventListener;

	public void dispatchEvent(string str, object sender){
		if(eventListener != null)
			eventListener(str, sender);
	}
}
