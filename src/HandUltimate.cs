/*
 * While enabled, moves the trail object to follow a swipe. Each touch is converted through
 * EasyTouch to a world point at depth 5.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;
public class HandUltimate : MonoBehaviour {
	public GameObject trail;
	private Vector3 deltaPosition; 
	void OnEnable(){
		// Handlers are added here and removed in OnDisable, so the static EasyTouch events hold
		// none while the object is inactive.
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
	}
	
	void OnDisable(){
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}
	
	private void On_SwipeStart( Gesture gesture)
	{		
	}
	
	private void On_Swipe( Gesture gesture)
	{
		Vector3 endpos = gesture.GetTouchToWorldPoint (5f);
		trail.transform.position = endpos;
	}
	
	private void On_SwipeEnd( Gesture gesture)
	{
	}
}
