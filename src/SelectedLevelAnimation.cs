using UnityEngine;

/// <summary>
/// Every method body is empty, so attaching this component changes nothing.
/// </summary>
public class SelectedLevelAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
        

	}
	
	// Update is called once per frame
	void Update () {
        
	}

    public void StartAnimationForSelected()
    {
    }
}
