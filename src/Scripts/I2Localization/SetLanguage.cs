/*
 * On a click or on ApplyLanguage, sets the current language to _Language, ignoring names the
 * manager lacks.
 */
using UnityEngine;

namespace I2.Loc
{
	[AddComponentMenu("I2/Localization/SetLanguage")]
	public class SetLanguage : MonoBehaviour
	{
		public string _Language;

		void OnClick()
		{
			ApplyLanguage();
		}

		public void ApplyLanguage()
		{
			if (!LocalizationManager.HasLanguage(_Language)) return;
			LocalizationManager.CurrentLanguage = _Language;
		}
	}
}
