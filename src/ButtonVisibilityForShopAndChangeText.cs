using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On a store button, _text is its label. On the store itself, CheckButtonVisibility hides the
/// store buttons, found by their tags, of what is already owned.
/// </summary>
public class ButtonVisibilityForShopAndChangeText : MonoBehaviour
{
	public Text _text;

	public void CheckButtonVisibility()
	{
		bool _allLevels = PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= GlobalVariables.iTotalLevels;
		bool _allTrains = PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked) >= GlobalVariables.iTotalTrainsAvalaiable;
		HideWhenOwned("AdsText", PlayerPrefs.GetInt("NoAdsBuy") == 1);
		HideWhenOwned("UnlockAllLevels", _allLevels);
		HideWhenOwned("UnlockAllTrains", _allTrains);
		HideWhenOwned("UnlockAllTrainsAndLevels", _allLevels && _allTrains);
	}

	void HideWhenOwned(string _tag, bool _owned)
	{
		GameObject _button = GameObject.FindWithTag(_tag);
		if (_owned && _button != null)
		{
			_button.SetActive(false);
		}
	}
}
