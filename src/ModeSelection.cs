/*
 * Mode select screen that applies the saved volumes. Each button shows an interstitial, plays the
 * tap sound, shows the loading panel and loads a scene asynchronously. Mode1 goes to GamePlay 1,
 * Mode2 to LevelSelection and Back to BikeSelection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class ModeSelection : MonoBehaviour
{
    public GameObject LoadingPanel;
    public Image loadingbar;
    private AsyncOperation async;
    public AudioSource BGMusic, buttontap;
    // Start is called before the first frame update
    void Start()
    {
        // Re-initialises the ad SDKs through the persistent AdManager. The volumes come from the
        // values MainMenu saved.
        AdManager.instence.InitialAds();
        BGMusic.volume = PlayerPrefs.GetFloat("Music");
        buttontap.volume = PlayerPrefs.GetFloat("Sound");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Mode1()
    {
        AdManager.instence.ShowI_U_C();
        buttontap.Play();
        LoadingPanel.SetActive(true);
        StartCoroutine(LoadGamePlay1());
    }
    public void Mode2()
    {
        AdManager.instence.ShowI_U_C();
        buttontap.Play();
        LoadingPanel.SetActive(true);

        StartCoroutine(LoadLevelSelection());
    }
    public void Back()
    {
        AdManager.instence.ShowI_U_C();
        buttontap.Play();
        LoadingPanel.SetActive(true);
        StartCoroutine(LoadBikeSelection());
    }
    IEnumerator LoadGamePlay1()
    {
        async = SceneManager.LoadSceneAsync("GamePlay 1");
        // Each loader resets the time scale to 1 and copies async.progress into the bar every
        // frame until the scene is loaded. A missing bar is skipped.
        Time.timeScale = 1f;


        while (!async.isDone)
        {
            if (loadingbar)
            {
                loadingbar.fillAmount = async.progress;
            }

            yield return null;

        }
    }

    IEnumerator LoadLevelSelection()
    {
        async = SceneManager.LoadSceneAsync("LevelSelection");
        Time.timeScale = 1f;


        while (!async.isDone)
        {
            if (loadingbar)
            {
                loadingbar.fillAmount = async.progress;
            }

            yield return null;

        }
    }
    IEnumerator LoadBikeSelection()
    {
        async = SceneManager.LoadSceneAsync("BikeSelection");
        Time.timeScale = 1f;


        while (!async.isDone)
        {
            if (loadingbar)
            {
                loadingbar.fillAmount = async.progress;
            }

            yield return null;

        }
    }

}
