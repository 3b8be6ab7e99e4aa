using UnityEngine;

/// <summary>
/// Brings its page in by scaling it up, and takes it out by scaling it down.
/// </summary>
public class ButtonAnims : MonoBehaviour
{
	public void CallAllAnims()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
	}

	public void ReverseAll()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0f, "y", 0f, "time", 0.25f, "easetype", iTween.EaseType.easeInOutQuad));
	}
}
