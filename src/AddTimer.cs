using UnityEngine;

public class AddTimer : MonoBehaviour
{

    public AudioSource mirrormusic;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Checkpoint. Every Player entry plays the sound and adds time, so re-entering the same
    /// trigger adds time again.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            mirrormusic.Play();
            Debug.Log("add time");
            GameManager.instance.AddTime();
        }
    }
}
