/*
 * Runs one gameplay scene. Awake uses the saved level and bike indexes to turn on the matching
 * level, bike and time limit. Start runs a 3-2-1-Go countdown, and after it Update counts the
 * limit down each frame. Triggers in the level call AddTime and Levelcomplete, and running out of
 * time calls levelfail. Completing or failing shows a panel and freezes time. The panel buttons
 * show an ad and load another scene asynchronously while filling a loading bar.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{


    public static GameManager instance = null;
    public GameObject levelCompletePanel;
    public GameObject levelfailPanel;
    public GameObject PausePanel;
    public GameObject LoadingPanel;

    int CurrentLevel;

    public GameObject CameraLinstner;

    public GameObject[] Levels;

    public bool Pause;
    public GameObject pauseBtn;
    public float[] timers;
    private float timer;
    public Text countdownText;
    private AsyncOperation async;

    public Image loadingbar;

    public AudioSource BGMusic, buttontap;
    public int coin;
    public AudioSource coinsound;
    public GameObject timeout;
    public int timeleft;
    public Text CountDown1;
    public bool isStart;
    public GameObject Panel;

    public GameObject[] bikes;
    public GameObject[] cameras;
    int currentbike;
    public void Awake()
    {
        // A manager from a destroyed scene compares equal to null under Unity's object equality,
        // so the one in a reloaded scene takes over.
        if (instance == null)
        {
            instance = this;
        }
        // The selection screens save Level and Bike. They index Levels, timers and bikes, so each
        // must lie within those arrays.
        CurrentLevel = PlayerPrefs.GetInt("Level");
        currentbike = PlayerPrefs.GetInt("Bike");
        bikes[currentbike].SetActive(true);
        Levels[CurrentLevel].SetActive(true);
        timer = timers[CurrentLevel];
    }
    void Start()
    {
        AdManager.instence.InitialAds();
        // Update does nothing until this coroutine sets isStart, about six seconds later.
        StartCoroutine(LoseTime());

        BGMusic.volume = PlayerPrefs.GetFloat("Music");
        buttontap.volume = PlayerPrefs.GetFloat("Sound");

        BGMusic.Play();
        buttontap.Stop();

        Time.timeScale = 1;
        Pause = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {

            // Example: timer 125.7 gives seconds 5, minutes 2 and hours 0, shown as 0:02:05. This
            // text replaces the whole-number text written first.
            timer -= Time.deltaTime;
            int seconds = (int)(timer % 60);
            int minutes = (int)(timer / 60) % 60;
            int hours = (int)((timer / 3600) % 24);

            countdownText.text = timer.ToString("0");
            print(timer);
            string niceTime = string.Format("{0:0}:{1:00}:{2:00}", hours, minutes, seconds);
            countdownText.text = niceTime;
            // Once timer reaches 0, CountDown clamps it, stops the countdown and calls levelfail once.
            CountDown();
        }



    }
    public void Levelcomplete()
    {
        CameraLinstner.GetComponent<AudioListener>().enabled = false;
        // ChecklevelComp shows the panel and freezes time 0.2 s of game time later.
        Invoke("ChecklevelComp", 0.2f);
        AdManager.instence.ShowI_U_C();
        print("Current Level :" + PlayerPrefs.GetInt("UnlockLevel"));
        print("Current Level :" + CurrentLevel);
        // Progress moves only when the highest unlocked level is finished. The reward is 200 times
        // the new unlock index: finishing level 2 with UnlockLevel 2 sets it to 3 and adds 600
        // coins. Replaying an earlier level pays nothing.
        if (CurrentLevel == PlayerPrefs.GetInt("UnlockLevel"))
        {
            PlayerPrefs.SetInt("UnlockLevel", PlayerPrefs.GetInt("UnlockLevel") + 1);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + PlayerPrefs.GetInt("UnlockLevel") * 200);
            Debug.Log("this is value of level  :" + PlayerPrefs.GetInt("UnlockLevel"));
        }
    }
    public void AddTime()
    {
        // AddTimer calls this when the player enters its trigger; each entry adds three seconds.
        timer += 3f;
    }
    #region FailLevel
    public void levelfail()
    {
        BGMusic.Stop();
        CameraLinstner.GetComponent<AudioListener>().enabled = false;

        levelfailPanel.SetActive(true);
        AdManager.instence.ShowI_U_C();
        Time.timeScale = 0f;
    }
    #endregion
    /// <summary>
    /// Pause flips first, but the method ends by setting a near-zero time scale whichever way it
    /// flipped. Resume is what sets time back to 1.
    /// </summary>
    public void Paused()
    {
        Pause = !Pause;

        if (Pause)
        {
            Time.timeScale = 0;
        }
        else if (!Pause)
        {
            Time.timeScale = 1;
        }
        PausePanel.SetActive(true);
        pauseBtn.SetActive(false);
        CameraLinstner.GetComponent<AudioListener>().enabled = false;
        Time.timeScale = 0.0000001f;
    }

    public void CountDown()
    {
        if (timer <= 0f)
        {
            timer = 0;
            isStart = false;
            levelfail();
        }
    }
    public void Homebtn()
    {
        AdManager.instence.ShowI_U_C();
        StartCoroutine(LoadMainMenu());
        LoadingPanel.SetActive(true);
    }
    public void nextlevel()
    {
        AdManager.instence.ShowI_U_C();
        StartCoroutine(LoadLevelSelection());
        LoadingPanel.SetActive(true);
    }
    public void Restart()
    {
        // Unlike Homebtn and nextlevel, this reloads GamePlay without showing LoadingPanel.
        AdManager.instence.ShowI_U_C();
        StartCoroutine(LoadGamePlay());
    }
    public void Restart1()
    {
        AdManager.instence.ShowI_U_C();
        PausePanel.SetActive(false);
        // Loads synchronously, so the loading bar is not used.
        SceneManager.LoadScene("GamePlay 1");
        Time.timeScale = 1;
    }

    public void Resume()
    {
        Time.timeScale = 1;
        CameraLinstner.GetComponent<AudioListener>().enabled = true;
        PausePanel.SetActive(false);
        pauseBtn.SetActive(true);
    }
    public void BackbtnPanel()
    {
        Time.timeScale = 1;
    }
    public void levelfailed()
    {
        // Invoke counts scaled time, so the panel appears after three seconds of game time and
        // then freezes it.
        Invoke("CheckLevelFailed", 3f);
    }

    public void CheckLevelFailed()
    {
        levelfailPanel.SetActive(true);
        Time.timeScale = 0f;
    }
    public void ChecklevelComp()
    {
        levelCompletePanel.SetActive(true);
        Time.timeScale = 0f;
    }

    IEnumerator LoadMainMenu()
    {
        async = SceneManager.LoadSceneAsync("MainMenu");
        // The time scale goes back to 1 once the load starts, so the next scene does not inherit a
        // panel's frozen time. The bar shows async.progress each frame until loading is done.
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
    IEnumerator LoadGamePlay()
    {
        Debug.Log("again");
        // Unlike the other loaders, this leaves the time scale as it is.
        async = SceneManager.LoadSceneAsync("GamePlay");


        while (!async.isDone)
        {
            if (loadingbar)
            {
                loadingbar.fillAmount = async.progress;
            }

            yield return null;

        }
    }

    IEnumerator LoadGamePlay1()
    {
        Debug.Log("again");
        async = SceneManager.LoadSceneAsync("GamePlay 1");


        while (!async.isDone)
        {
            if (loadingbar)
            {
                loadingbar.fillAmount = async.progress;
            }

            yield return null;

        }
    }

    /// <summary>
    /// The waits use scaled time and rely on Start setting the scale to 1. After one blank second
    /// it shows 3, 2, 1, 0 and Go a second apart, then clears a second later. Only then does the
    /// timer run.
    /// </summary>
    IEnumerator LoseTime()
    {



        yield return new WaitForSeconds(1);

        CountDown1.text = "3";

        yield return new WaitForSeconds(1);
        CountDown1.text = "2";


        yield return new WaitForSeconds(1);
        CountDown1.text = "1";

        yield return new WaitForSeconds(1);
        CountDown1.text = "0";

        yield return new WaitForSeconds(1);
        CountDown1.text = "Go";

        yield return new WaitForSeconds(1);
        CountDown1.text = string.Empty;


        isStart = true;

        Panel.SetActive(true);
        Time.timeScale = 1;
    }

}
