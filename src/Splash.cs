/*
 * Loads MainMenu after the splash; half time scale stretches the two-second Invoke to four real
 * seconds.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
public class Splash : MonoBehaviour {

 public Image splashImage;

	// Use this for initialization
	void Start () {

     Time.timeScale = 0.5F;
        Invoke("CallSplash",2.0f); 

	}

    void CallSplash()
    {
      
        SceneManager.LoadScene("MainMenu");

    }
}
