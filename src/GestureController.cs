using UnityEngine;

public class GestureController : MonoBehaviour
{
	bool IsStart;

	Vector3 lastVerVector3;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if (Input.GetMouseButtonDown (0)) {		
			
			// Records where the primary button was pressed; the release position is read on button
			// up.
			lastVerVector3 = Input.mousePosition;
			
		} else if (Input.GetMouseButtonUp (0)) {
			
			Vector3 v3Space = Input.mousePosition;

		}
	}
}
