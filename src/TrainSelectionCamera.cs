using UnityEngine;
using UnityEngine.UI;

public class TrainSelectionCamera : MonoBehaviour
{
	public Image _fadeImage;

	public void FadeToLoading()
	{
		iTween.FadeTo(_fadeImage.gameObject, iTween.Hash("alpha", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	/// <summary>Moves the camera to the train's front-view point, facing its engine.</summary>
	public void ChangeTrainCamera(Transform _position, Transform _target)
	{
		transform.position = _position.position;
		transform.LookAt(_target);
	}
}
