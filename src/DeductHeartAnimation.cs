using UnityEngine;

/// <summary>
/// Empty behaviour; it has no effect when attached.
/// </summary>
public class DeductHeartAnimation : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
    void OnEnable()
    {
    }

    // Update is called once per frame
	void Update () {
	
	}



}
