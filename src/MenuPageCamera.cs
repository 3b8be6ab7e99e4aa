using UnityEngine;
using UnityEngine.UI;

public class MenuPageCamera : MonoBehaviour
{
	public Camera[] _cameras;
	public Image _fadeImage;

	/// <summary>Starts the menu's intro, after which the menu takes input.</summary>
	void Start()
	{
		MenuPageHandler.Instance.setToMenuPage();
	}

	/// <summary>Fades the full-screen image to opaque in 0.5 s, the delay before a scene load.</summary>
	public void FadeToLoading()
	{
		iTween.FadeTo(_fadeImage.gameObject, iTween.Hash("alpha", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	/// <summary>Shows camera _index and hides the others.</summary>
	public void ChangeCamera(int _index)
	{
		for (int i = 0; i < _cameras.Length; i++)
		{
			_cameras[i].enabled = i == _index;
		}
	}
}
