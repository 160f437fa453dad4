using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CheckLevelFail : MonoBehaviour
{       
    // Use this for initialization
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so levelfailed repeats each frame while this object has an
        // AudioListener.
        if (transform.GetComponent<AudioListener>() == true)
        {

            GameManager.instance.levelfailed();
        }
    }
}
