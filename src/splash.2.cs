using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class splash : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Sound is forced on at every launch.
		PlayerPrefs.SetInt ("sound", 1);
		// Holds the splash for four seconds before the menu.
		Invoke ("next",4f );
	}
	
	void next()
	{
		SceneManager.LoadScene ("MainMenu");
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	
	
}
