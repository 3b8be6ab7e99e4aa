using UnityEngine;

/// <summary>
/// Turns the base that carries the selected train while this component is enabled.
/// </summary>
public class CenterBaseRotation : MonoBehaviour
{
	const float fDegreesPerSecond = 10f;

	void Update()
	{
		transform.localEulerAngles += new Vector3(0, fDegreesPerSecond * Time.deltaTime, 0);
	}
}
