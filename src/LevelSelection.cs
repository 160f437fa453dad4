/*
 * Level select screen. It locks every level button and unlocks those up to the saved UnlockLevel.
 * A chosen level index is saved, then GamePlay loads asynchronously behind a progress bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LevelSelection : MonoBehaviour
{
    public GameObject[] LevelButtons;
    public GameObject LoadingPanel;
    public Image loadingbar;
    private AsyncOperation async;
    public GameObject[] Locks;
    public AudioSource BGMusic, buttontap;
    // Start is called before the first frame update
    void Start()
    {
        AdManager.instence.InitialAds();
        BGMusic.volume = PlayerPrefs.GetFloat("Music");
        buttontap.volume = PlayerPrefs.GetFloat("Sound");

        if (LevelButtons.Length > 0)
        {
            for (int i = 0; i < LevelButtons.Length; i++)
            {
                // In test mode nothing is locked here, so buttons keep their scene state.
                if (!AdManager.instence.isTestMod)
                {
                    Debug.Log(i);
                    LevelButtons[i].GetComponent<Button>().interactable = false;
                    Locks[i].SetActive(true);
                }

            }



            // Unlocks indexes 0 through UnlockLevel inclusive, capped at the button count:
            // UnlockLevel 2 with five buttons unlocks 0, 1 and 2. Locks is indexed with
            // LevelButtons, so it needs at least as many entries.
            for (int count = 0; count <= PlayerPrefs.GetInt("UnlockLevel") && count < LevelButtons.Length; count++)
            {
                LevelButtons[count].GetComponent<Button>().interactable = true;


                Locks[count].SetActive(false);
            }
        }
    }

    public void Select1(int value)
    {
        AdManager.instence.ShowI_U_C();
        // GameManager.Awake reads this Level value to pick the level object and its time limit.
        PlayerPrefs.SetInt("Level", value);

        LoadingPanel.SetActive(true);
        StartCoroutine(LoadGamePlay());
    }

    public void Back()
    {
        AdManager.instence.ShowI_U_C();
        buttontap.Play();
        LoadingPanel.SetActive(true);
        StartCoroutine(LoadModeSelection());
    }


    IEnumerator LoadGamePlay()
    {
        async = SceneManager.LoadSceneAsync("GamePlay");
        // Time scale is reset to 1 for the new scene, and the bar follows async.progress each
        // frame; a missing bar is skipped.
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
    IEnumerator LoadModeSelection()
    {
        async = SceneManager.LoadSceneAsync("ModeSelection");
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
