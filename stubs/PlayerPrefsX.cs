// Stand-in for the PlayerPrefsX helper script: int arrays kept through PlayerPrefs as one
// comma-separated string.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	/// <summary>An empty array where the key is missing.</summary>
	public static int[] GetIntArray(string key)
	{
		string saved = PlayerPrefs.GetString(key);
		return saved.Length == 0 ? new int[0] : saved.Split(',').Select(int.Parse).ToArray();
	}

	public static bool SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, string.Join(",", intArray));
		return true;
	}
}
