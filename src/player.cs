/*
 * Reports outcomes to GameManager.instance from triggers: "fall" fails the level, "finish"
 * completes it, "coin" hides the coin, counts it and plays its sound.
 */
using UnityEngine;

public class player : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if ( transform.GetComponent<AudioListener>())
		{
			Invoke ("call",2f);
			// With the listener gone the check fails next frame, so the delayed failure is
			// scheduled once.
			Destroy ( transform.GetComponent<AudioListener>());		
		}
	}
	
	void call()
	{
		GameManager.instance.levelfail ();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if ( other.tag == "fall" )
		{
			GameManager.instance.levelfail();
			Debug.Log ("in pool");
		}
		if ( other.tag == "finish" )
		{
			GameManager.instance.Levelcomplete();
		}
		if ( other.tag == "coin" )
		{
			other.gameObject.SetActive (false);
			GameManager.instance.coin++;
			GameManager.instance.coinsound.Play ();
		}
	}
}
