/*
 * Destroys this object when a touch begins on its own collider or a Player-tagged collider enters
 * it, first broadcasting Explode to it and its children.
 */
using System.Collections;using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Collider))]
public class ClickOrTapToExplode : MonoBehaviour {

	// Update is called once per frame
	void Update () {

        foreach (Touch touch in Input.touches)
        {
            if (touch.phase != TouchPhase.Began) continue;

            RaycastHit hit;
            if (!Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit)) continue;
            // Raycast reports only the nearest hit, so anything in front of this collider blocks
            // the tap.
            if (hit.collider != GetComponent<Collider>()) continue;

            StartExplosion();
            break;
        }
    }

    void StartExplosion()
    {
        BroadcastMessage("Explode");
        Destroy(gameObject);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
            StartExplosion();
    }
}
