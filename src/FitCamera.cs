/*
 * Adjusts an orthographic camera once at startup to the screen's aspect ratio, against a reference
 * width-to-height ratio of 0.667, by scaling its size and height.
 */
using UnityEngine;

public class FitCamera : MonoBehaviour
{
	void Start ()
	{
		Camera camera = gameObject.GetComponent<Camera> ();
		float fitRatio = ((float)Screen.width / (float)Screen.height);
		float scale = (0.667f / fitRatio);
		Vector3 pos = camera.transform.position;
		float changePos = scale;
		Vector3 newPos = pos;
		
		// Example: a 1080x1920 screen gives ratio 0.5625 and scale about 1.186, so the size is
		// multiplied by about 1.115.
		if (changePos - 1 > 0.001f) {
			changePos *= 0.94f;
			newPos.y = GetPosYLess (newPos.y);
		} else if (changePos - 1 < -0.001f) {
			changePos *= 1.12f;
			newPos.y /= 1.02f;
		}
		
		Debug.Log (changePos.ToString () + ' ' + newPos.ToString ());
		camera.orthographicSize = camera.orthographicSize * changePos;
		camera.transform.position = newPos;
	}

	float GetPosYLess (float posY)
	{
		if (gameObject.name.Equals ("ReverseCamera")) {
			return posY / 1.25f;
		}
		
		return posY / 0.95f;
	}
}
