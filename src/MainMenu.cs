/*
 * Main menu. It loads the saved music and sound volumes into sliders, then keeps the audio sources
 * and saved values in step with the sliders every frame. It also handles the quit, settings and
 * store buttons, and the Play button, which shows an ad and loads BikeSelection asynchronously.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public GameObject SettingPanel;
    public GameObject LoadingPanel;
    public GameObject ExitPanel;
    private AsyncOperation async;
    public Image loadingbar;

    public AudioSource BGMusic, buttontap;

    public Slider MusicSlider, SoundSlider;

    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        AdManager.instence.InitialAds();
        // The slider's own value is the default when no volume is saved yet.
        MusicSlider.value = PlayerPrefs.GetFloat("Music", MusicSlider.value);
        SoundSlider.value = PlayerPrefs.GetFloat("Sound", SoundSlider.value);
        // The SetFloat on Music that follows replaces this integer, since both calls use the same
        // key. Sounds is a separate key from the Sound float.
        PlayerPrefs.SetInt("Sounds", 1);
        PlayerPrefs.SetInt("Music", 1);
        // Sliders start from the saved volumes, which are saved again at Start and every frame. The
        // other scenes read these keys for their volumes.
        PlayerPrefs.SetFloat("Music", MusicSlider.value);
        PlayerPrefs.SetFloat("Sound", SoundSlider.value);
        BGMusic.volume = MusicSlider.value;
        buttontap.volume = SoundSlider.value;
    }

    // Update is called once per frame
    void Update()
    {
        BGMusic.volume = MusicSlider.value;
        buttontap.volume = SoundSlider.value;

        PlayerPrefs.SetFloat("Music", MusicSlider.value);
        PlayerPrefs.SetFloat("Sound", SoundSlider.value);
        // Escape, read through ControlFreak2's input, opens the exit panel. Nobtn hides it and
        // sets the time scale to 1; yesbtn quits the application.
        if (ControlFreak2.CF2Input.GetKey(KeyCode.Escape))
        {
            ExitPanel.SetActive(true);
        }
    }

    public void yesbtn()
    {
        Application.Quit();
    }

    public void Nobtn()
    {
        ExitPanel.SetActive(false);
        Time.timeScale = 1;
    }

    public void playgame()
    {
        buttontap.Play();
        AdManager.instence.ShowI_U_C();
        LoadingPanel.SetActive(true);
        StartCoroutine(LoadScene());
    }

    public void backmethod()
    {
        AdManager.instence.ShowI_U_C();
        SettingPanel.SetActive(false);
    }

    public void settingbtn()
    {
        buttontap.Play();
        SettingPanel.SetActive(true);

    }

    public void RateUs()
    {
        buttontap.Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.offroad.bike.crazy.stunt.twisty.road.biker.mania");
    }
    public void Moregame()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Games");
    }
    IEnumerator LoadScene()
    {
        async = SceneManager.LoadSceneAsync("BikeSelection");
        // Time scale is reset to 1 once the load starts, and the bar follows async.progress until
        // the scene is loaded.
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
