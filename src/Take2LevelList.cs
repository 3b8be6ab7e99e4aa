using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The list of level buttons, one lock image each, in level order.
/// </summary>
public class Take2LevelList : MonoBehaviour
{
	public static Take2LevelList instance;
	public Image[] _lockImages;

	void Awake()
	{
		instance = this;
	}

	/// <summary>Level 1 is open while no unlocked-level count is saved.</summary>
	public void ResetButtonBasedonUnlocked()
	{
		int _unlocked = PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels, 1);
		for (int i = 0; i < _lockImages.Length; i++)
		{
			_lockImages[i].enabled = i >= _unlocked;
		}
	}
}
