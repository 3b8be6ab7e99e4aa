using UnityEngine;

/// <summary>
/// The loading scene's handler: it shows the loading wheel, loads GlobalVariables.sSceneToBeLoaded,
/// and stays across that load to hide the wheel once the scene is loaded.
/// </summary>
public class LoadingSceneHandler : MonoBehaviour
{
	AsyncLevelLoadingAnim _loadingAnim;

	void Start()
	{
		DontDestroyOnLoad(gameObject);
		_loadingAnim = GameObject.Find("AsyncLevelLoadingAnim").GetComponent<AsyncLevelLoadingAnim>();
		_loadingAnim.showme();
		Application.LoadLevel(GlobalVariables.sSceneToBeLoaded);
	}

	void Update()
	{
		if (Application.loadedLevelName == GlobalVariables.sSceneToBeLoaded)
		{
			_loadingAnim.hideme();
			Destroy(gameObject);
		}
	}
}
