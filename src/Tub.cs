using UnityEngine;
using System.Collections;
using Assets.Resources.Scripts;


public class Tub : MonoBehaviour {

    public ParticleSystem particles;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other){
		Stats.Instance.LandedInBath = true;

		StartCoroutine (Splash ());
	}

	IEnumerator Splash(){

		particles.Play ();
		yield return new WaitForSeconds (1);
		particles.Stop ();
	}
}
