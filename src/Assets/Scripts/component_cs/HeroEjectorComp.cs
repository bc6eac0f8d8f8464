/*
 * Wraps the bubbles particle system found under RootComp, stopped at Start, with Play and Stop
 * controls.
 */
using UnityEngine;

public class HeroEjectorComp : Comp {
	GameObject ejeGo;
	ParticleSystem ps;
	void Start(){
		ejeGo=rootComp.bubblesTrm .gameObject ;
		ps=ejeGo.GetComponent <ParticleSystem >();
		ps.Stop ();
	}
	public void Play(){
		ps.Play ();
	}
	public void Stop(){
		ps.Stop ();
	}
}
