using UnityEngine;

/// <summary>
/// One train of the selection page, with the points that the camera uses to show it.
/// </summary>
public class SelectionTrainScript : MonoBehaviour
{
	public float mf_AngleForTrain;
	public Transform TrainFrontViewCameraPos;
	public Transform TrainEngineTarget;
	public Vector3 _startPos;

	void Awake()
	{
		_startPos = transform.position;
	}

	public void setParent(Transform _parent)
	{
		transform.SetParent(_parent);
	}

	public void ResetToOriginalPos()
	{
		transform.SetParent(null);
		transform.position = _startPos;
	}
}
