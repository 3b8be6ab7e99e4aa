/*
 * Keeps its one component in Instance across scene loads and hands each achievement check to
 * GSConfig.
 */
using UnityEngine;

public class AchievementsHandler : MonoBehaviour
{
	public static AchievementsHandler Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void CheckForAchievements(eACHIEVEMENTSTAG _tag)
	{
		GSConfig.CheckAchievments();
	}
}
