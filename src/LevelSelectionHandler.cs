/*
 * At Start, after every Awake of the scene has run, asks Take2LevelList to set its lock images
 * from the saved progress.
 */
using UnityEngine;

public class LevelSelectionHandler : MonoBehaviour
{
	public static LevelSelectionHandler Instance;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		SetLockForImages();
	}

	public void SetLockForImages()
	{
		Take2LevelList.instance.ResetButtonBasedonUnlocked();
	}
}
