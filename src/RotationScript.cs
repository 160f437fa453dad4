using UnityEngine;

public class RotationScript : MonoBehaviour {
	
	public bool x;
	public bool y;
	public bool z;

	public float speed = 20f;
	
	// Use this for initialization
	void Start () {
		// Resets game speed in case the previous scene left time paused.
		Time.timeScale = 1.0f;		
	}
	
	// Update is called once per frame
	void Update () {
	    // Only one axis spins; x wins over y, y over z.
	    if (x)
		{
			transform.Rotate(speed * Time.deltaTime, 0F, 0F);
		}
		
		else if(y)
		{
			transform.Rotate(0F, speed * Time.deltaTime, 0F);
		}
		
		else if(z)
		{
			transform.Rotate(0F, 0F, speed * Time.deltaTime);
		}		
		
	}
}
