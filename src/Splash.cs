using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {
	// Use this for initialization
	void Start () {	
        StartCoroutine(LaterLoad());
	}

    IEnumerator LaterLoad()
    {
        // Holds the splash for half a second. Scene index 1 must exist in the build settings.
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(1);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
