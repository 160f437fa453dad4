/*
 * Bike selection screen. The camera glides to the vehicle being browsed, and the coin total and
 * price refresh every frame. Next and Pervious cycle through vehicles with wrap-around. Ownership
 * is saved per vehicle under its index as text: BuyMethod spends Coins and sets that key to 1.
 * SelectMethod saves the index as Bike, which GameManager uses to enable the matching bike, then
 * loads ModeSelection.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using UnityEngine;
public class RCCCarChange : MonoBehaviour
{
    public static RCCCarChange instence;
    public GameObject[] vehicles;
    public GameObject Lock;
    public GameObject Buy;
    public GameObject Select;
    public GameObject insuffcent;
    public GameObject Congrats;
    public GameObject Loading;
    public GameObject[] PriceImage;
    /// <summary>
    /// Price in coins per vehicle index. Update reads it every frame, so every vehicle needs an
    /// entry.
    /// </summary>
    public int[] TruckPrice;
    public Text CoinTxt;
    public Text PriceText;
    public AudioSource BGMusic, buttontap;


    private GameObject[] objects;
    private GameObject activeObject;
    public int activeObjectIdx = 0;
    public Camera mainCamera;
    public int CameraDis;
    private AsyncOperation async;
    public Image loadingbar;
    #region init settings
    private bool selectScreen = true;
    public Vector3 cameraOffset = new Vector3(10, -70, 0);
    #endregion
    void Awake()
    {
        if (instence == null)
        {
            instence = this;
        }
        // Browsing starts at the saved bike. Only Next, Pervious and BuyMethod change Lock, Buy
        // and Select, so they keep their scene state until one of those runs.
        activeObjectIdx = PlayerPrefs.GetInt("Bike");
        objects = new GameObject[vehicles.Length];
        for (int i = 0; i < vehicles.Length; i++)
        {
            objects[i] = vehicles[i].gameObject;
        }
        // Vehicle 0 is marked owned every time this screen opens.
        PlayerPrefs.SetInt("0", 1);

    }

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        AdManager.instence.InitialAds();
        if (PlayerPrefs.GetInt("GStart") == 0)
        {
            PlayerPrefs.SetInt("GStart", 1);
        }
    }

    void Update()
    {
        if (selectScreen == true)
        {
            // Each frame the camera moves 5 × deltaTime of the way toward a point CameraDis units
            // behind the vehicle along the camera's facing, about 8% per frame at 60 fps, so it
            // eases in. The rotation is fixed to cameraOffset.
            mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, objects[activeObjectIdx].transform.position + -mainCamera.transform.forward * CameraDis, Time.deltaTime * 5f);
            mainCamera.transform.rotation = Quaternion.Euler(cameraOffset);
            GetComponent<Camera>().fieldOfView = 40;
        }

        CoinTxt.text = PlayerPrefs.GetInt("Coins").ToString();
        PriceText.text = TruckPrice[activeObjectIdx].ToString() + " Cr";
    }

    public void Next()
    {
        activeObjectIdx++;
        // Wraps past the last vehicle to the first: with three vehicles, index 2 goes to 0.
        if (activeObjectIdx >= objects.Length)
        {
            activeObjectIdx = 0;
        }

        foreach (GameObject r in PriceImage)
        {
            r.SetActive(false);
        }
        // A value of 0 means not owned, including a key never set, and shows Buy and Lock. Any
        // other value shows Select.
        if (PlayerPrefs.GetInt(activeObjectIdx.ToString()) == 0)
        {
            PriceImage[activeObjectIdx].SetActive(true);
            Select.SetActive(false);
            Buy.SetActive(true);
            Lock.SetActive(true);
        }
        else
        {
            PriceImage[activeObjectIdx].SetActive(true);
            Select.SetActive(true);
            Buy.SetActive(false);
            Lock.SetActive(false);
        }
    }

    public void Pervious()
    {
        activeObjectIdx--;
        // Mirror of Next: wraps from index 0 to the last vehicle.
        if (activeObjectIdx < 0)
        {
            activeObjectIdx = objects.Length - 1;
        }

        foreach (GameObject r in PriceImage)
        {
            r.SetActive(false);
        }
        if (PlayerPrefs.GetInt(activeObjectIdx.ToString()) == 0)
        {
            PriceImage[activeObjectIdx].SetActive(true);
            Select.SetActive(false);
            Buy.SetActive(true);
            Lock.SetActive(true);
        }
        else
        {
            PriceImage[activeObjectIdx].SetActive(true);
            Select.SetActive(true);
            Buy.SetActive(false);
            Lock.SetActive(false);
        }
    }

    public void BuyMethod()
    {

        // Coins equal to the price are enough. With 1000 coins and price 600, 400 remain and the
        // vehicle is marked owned.
        if (PlayerPrefs.GetInt("Coins") < TruckPrice[activeObjectIdx])
        {
            insuffcent.SetActive(true);
            AdManager.instence.ShowI_U_C();
        }
        else
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - TruckPrice[activeObjectIdx]);
            PlayerPrefs.SetInt(activeObjectIdx.ToString(), 1);
            Select.SetActive(true);
            Buy.SetActive(false);
            Lock.SetActive(false);
            Congrats.SetActive(true);

        }




    }


    public void Ok(GameObject Penal)
    {
        Penal.SetActive(false);


    }

    public void AddCoin()
    {
        PlayerPrefs.SetInt("Ads", 0);
    }

    public void SelectMethod()
    {
        AdManager.instence.ShowI_U_C();
        // Saves the browsed index as it stands. Only Next, Pervious and BuyMethod control whether
        // the Select button is visible.
        PlayerPrefs.SetInt("Bike", activeObjectIdx);

        if (Loading)
        {

            Loading.SetActive(true);


        }
        StartCoroutine(LoadModeSelection());

    }

    public void BackMethod()
    {
        AdManager.instence.ShowI_U_C();
        StartCoroutine(LoadMainMenu());
        Loading.SetActive(true);
    }
    IEnumerator LoadModeSelection()
    {
        async = SceneManager.LoadSceneAsync("ModeSelection");
        // Like the other loaders, this resets the time scale and fills the bar from async.progress
        // each frame.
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
    IEnumerator LoadMainMenu()
    {
        async = SceneManager.LoadSceneAsync("MainMenu");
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
