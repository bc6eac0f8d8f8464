/*
 * Drives the hero clone's Animator by turning off the previous bool parameter and turning on the
 * requested one.
 */
using UnityEngine;

public class AniComp:Comp {
	public Animator animator;
	string curAni="heroidle";
	string preAni="heroidle";
	void Awake(){
		animator=rootComp.heroCloneTrm .gameObject .GetComponent <Animator >();
	}
	public void Play(string aniID){
		preAni=curAni;
		curAni=aniID;
		// Replaying the current animation returns before touching the Animator, so its bool stays
		// set.
		if(aniID.Equals (preAni))
			return ;
		animator.SetBool (preAni,false);
		animator.SetBool (curAni,true);
	}
}
