using UnityEngine;

/// <summary>
/// Turns off the BoxCollider after a click when set to EnableWhenClick, and turns it back on each
/// time the object is enabled.
/// </summary>
public class ButtonClickToggle : MonoBehaviour
{

	//Enable the button or Do nothing when Click or Dialog Shows
	public enum ToggleType
	{
		EnableWhenClick,
		DoNothing
	}

	public ToggleType MtToggleType;

	// Use this for initialization
	void Start ()
	{

	}

	void OnEnable ()
	{
		ClickToggle (true);
	}

	void OnClick()
	{
		if (MtToggleType == ToggleType.EnableWhenClick) {
			ClickToggle (false);
		}
	}

	public void ClickToggle (bool clickable)
	{
		BoxCollider collider = GetComponent<BoxCollider> ();
		// Objects without a BoxCollider are left untouched.
		if (collider == null) {
			return;
		}

		collider.enabled = clickable;
	}

}
