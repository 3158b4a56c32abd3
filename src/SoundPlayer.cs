/*
 * Plays one interface sound when the attached object receives OnClick. MSoundType picks the sound
 * and defaults to OK; each enum value maps to its own ZooUtils play call.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
		public enum SoundType
		{
				Popup,
				OK,
				Cancel,
				Switch
		}

		public SoundType
				MSoundType = SoundType.OK;

		void OnClick ()
		{
				if (MSoundType == SoundType.Cancel) {
						ZooUtils.PlayCancel ();
				} else if (MSoundType == SoundType.OK) {
						ZooUtils.PlayOk ();
				} else if (MSoundType == SoundType.Popup) {
						ZooUtils.PlayPopup ();
				} else if (MSoundType == SoundType.Switch) {
						ZooUtils.PlaySwitch ();
				}
		}
}
