/*
 * Keeps a loading wheel alive across scene loads. showme activates the wheel, turns it once by 7
 * around z over 5 seconds, and fades it in. hideme and hidemeNow only deactivate it.
 */
using UnityEngine;
using System.Collections;

public class AsyncLevelLoadingAnim : MonoBehaviour 
{
	public GameObject wheel;
	
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	
	void Start () 
	{
	}
	
	public void showme()
	{
		wheel.SetActive( true );
		
		Hashtable rotation = new Hashtable();
		rotation.Add("z",7);
		rotation.Add("time",5);
		rotation.Add("easetype",iTween.EaseType.linear);
		rotation.Add("looptype",iTween.LoopType.none);
		iTween.RotateBy(wheel,rotation);
		
		Hashtable from = new Hashtable();
		from.Add( "alpha", 0);
		from.Add( "time", 0);
		
		Hashtable to = new Hashtable();
		to.Add( "alpha", 1.0f);
		to.Add( "time", 1);
		
		// The zero-time fade snaps alpha to 0 first, and the second fade raises it to 1 over one
		// second.
		iTween.FadeTo(wheel,from);
		iTween.FadeTo(wheel,to);
	}
	
	public void hideme()
	{
		wheel.SetActive( false );
	}
	
	void hidemeNow()
	{
		wheel.SetActive( false );
	}
}
