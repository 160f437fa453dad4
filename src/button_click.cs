/*
 * Menu button handlers: public methods open or close the controls panel, save sound and
 * control-scheme choices to PlayerPrefs, open store pages, or start loading "Level_Selection".
 * load shows the loading object, then LoadScene polls the async operation each frame and copies
 * its progress to the slider until done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;  //...Our levels
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class button_click : MonoBehaviour 
{
    public AudioSource mm;
   public GameObject loading;

  
    public GameObject control;
  

    public Slider loadingBar;   //...For LoadingScreen slider

    private AsyncOperation async;//...For LoadingScreen

    // Use this for initialization
    void Start () 
	{
    }
	
	// Update is called once per frame
	void Update () 
	{
		// GetKey stays true while the key is held, so Quit is called every frame until the
		// application exits; in the editor it has no effect.
		if (Input.GetKey(KeyCode.Escape))			
		{
			Application.Quit();
		}
	}
	
	IEnumerator LoadScene(string scene)
	{
		async = SceneManager.LoadSceneAsync(scene);
		// Reset to normal speed so the next scene does not start paused or slowed if the menu
		// changed it.
		Time.timeScale =1.0f;
		
		while (!async.isDone)
		{
			// The slider is optional; an unassigned reference is skipped and loading still
			// proceeds.
			if(loadingBar)
			{
				loadingBar.value = async.progress;
				
			}
			// Resumes next frame, letting the UI redraw between progress checks.
			yield return null;
		}

        

    }
    public void ControlsMethod()
    {
        control.SetActive(true);
        
    }
    public void soundyes()
    {
        // Saved so the choice persists between sessions; only mm's volume changes right away.
        PlayerPrefs.SetInt("sound", 1);
        mm.volume = 1;
    }
    public void soundno()
    {
        PlayerPrefs.SetInt("sound", 0);
        mm.volume = 0;
    }
    /// <summary>
    /// Each scheme sets its own key to 1 and clears the other two, so only one stays selected.
    /// </summary>
    public void steeringwheel()
    {
        PlayerPrefs.SetInt("steering", 1);
        PlayerPrefs.SetInt("tilt", 0);
        PlayerPrefs.SetInt("keyboard", 0);
    }
    public void Tilt()
    {
        PlayerPrefs.SetInt("tilt", 1);
        PlayerPrefs.SetInt("steering", 0);
        PlayerPrefs.SetInt("keyboard", 0);
    }

     public void Btn()
    {
        PlayerPrefs.SetInt("keyboard", 1);
        PlayerPrefs.SetInt("steering", 0);
        PlayerPrefs.SetInt("tilt", 0);
    }

    public void ok()
    {
        control.SetActive(false);
    }

    //
    //Menu to Level Sceen
    //
    public void load()
	{
		loading.SetActive(true);
		StartCoroutine(LoadScene("Level_Selection"));
	}

    public void rateus()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.motorapp");
    }
    public void More_Apps()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Publisher");
    }

  

   
}
