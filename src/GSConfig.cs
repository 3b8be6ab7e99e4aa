/*
 * Holds static leaderboard and achievement id strings, threshold tables and a sign-in flag. Awake
 * stores the instance. Start loads the collected-object counts from PlayerPrefsX, or seeds storage
 * with the default array on first run. CheckAchievments compares saved progress and
 * GamePlayManager.GAinedXp against fixed thresholds. SaveMyDataSavedGames packs unlocked levels,
 * coins, trains and per-level stars into one underscore-separated string and encodes it as UTF-8.
 */
using UnityEngine;
using System.Text;
public class GSConfig : MonoBehaviour {

	private static GSConfig obj;
	
	#region Leaderboards
	public static string LeaderBoardID = "LEADERBOARD_ID";
	#endregion
	
	#region Achievements
	public static string ACH_1 = "ACHIEVEMENT_ID_1";
	public static string ACH_2 = "ACHIEVEMENT_ID_2";
	public static string ACH_3 = "ACHIEVEMENT_ID_3";
	public static string ACH_4 = "ACHIEVEMENT_ID_4";
	public static string ACH_5 = "ACHIEVEMENT_ID_5";
	public static string ACH_6 = "ACHIEVEMENT_ID_6";
	public static string ACH_7 = "ACHIEVEMENT_ID_7";
	public static string ACH_8 = "ACHIEVEMENT_ID_8";
	public static string ACH_9 = "ACHIEVEMENT_ID_9";
	public static string ACH_10 = "ACHIEVEMENT_ID_10";
	public static string ACH_11 = "ACHIEVEMENT_ID_11";
	public static string ACH_12 = "ACHIEVEMENT_ID_12";
	public static string ACH_13 = "ACHIEVEMENT_ID_13";
	public static string ACH_14 = "ACHIEVEMENT_ID_14";
	public static string ACH_15 = "ACHIEVEMENT_ID_15";
	

  public static string[] Ach_all = new string[0];
	#endregion
	
	/// <summary>
	/// Starts as 18 zeros. Start may replace it with a stored array, whose length is whatever was
	/// saved.
	/// </summary>
	public static int[] objCollectList =new int[18];
	
	public static int[] UnlockAchievementLevel = {5,10,20,40,50,75,90,101,125,150};
	public static int[] UnlockAchievementPowerups = {50,75,50,5,75};
    public static int[] UnlockAchievementUseBoosters = {1,3,4,1,4};
	
	/// <summary>
	/// Starts false. The two authentication handlers set it to true on success and false on
	/// failure.
	/// </summary>
	public static bool isSignG = false;
    void Awake()
    {
		obj=this;
    }
    void Start () {
		Debug.Log("------- GSCOnfig start::"+objCollectList.Length);
		
		print("------- GSCOnfig start 11::"+objCollectList.Length);
		
		// A stored empty array counts the same as no data, so storage is then overwritten with the
		// 18-zero default.
		if (PlayerPrefsX.GetIntArray("objCollectedCount").Length>0){
			Debug.Log("--GSConfig already have data");
			objCollectList=PlayerPrefsX.GetIntArray("objCollectedCount");
		}else{
			Debug.Log("--GSConfig don't have data");
			PlayerPrefsX.SetIntArray("objCollectedCount",objCollectList);
		}

		print("------- GSCOnfig start 22::"+objCollectList.Length);
		
		
    }
	
	void Update()
	{
       
	}

	void OnDisable()
	{
	}

	
	
	void authenticationSucceededEvent(string param)
	{
		isSignG = true;  
        
    }

    void HandleAuthenticationFailedEvent(string param)
    {
		Debug.Log("Sign in failed GPG");
		isSignG = false;
    }
	/// <summary>
	/// Each threshold is tested on its own, not as a ladder. For example, 25 unlocked levels meets
	/// 5, 6, 15, 21 and 25.
	/// </summary>
	public static void CheckAchievments()
	{
		#region Ahive for unlocking levels
		
			if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= 5) {
			}
			if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= 15) {
			}
			if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= 25) {
			}
			if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= 30) {
			}
			if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= 35) {
			}
			if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= 6) {
			}
            if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= 21) {
			}
            if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= 31) {
			}
		#endregion
		#region Ahive for unlocking stars
			if (PlayerPrefs.GetInt(GlobalVariables.sTotalStarsGained) >= 10) {
			}
			if (PlayerPrefs.GetInt(GlobalVariables.sTotalStarsGained) >= 50) {
			}
			if (PlayerPrefs.GetInt(GlobalVariables.sTotalStarsGained) >= 80) {
			}
		#endregion

		#region Ahive for totalScore from whole game
            if (GamePlayManager.GAinedXp >= 1000) {
            }
			if (GamePlayManager.GAinedXp >= 5000) {
            }
			if (GamePlayManager.GAinedXp >= 10000) {
			}
		#endregion
		if (PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked) >= 10) {
		}
	}
	
	public static void checkResqueAndBlockersAchievements()
	{
	}
	
	public static void ShowSavedGames(){
	}
	public static void SaveMyDataSavedGames(){
		string starsGained="";
		// Reads one stars entry per unlocked level, using keys formed by appending 0 to n-1 to the
		// prefix. A missing key reads as 0.
		for (int count = 0; count < PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels); count++) {
			// Stars values are appended with no separator, so a level with 3 stars followed by one
			// with 2 gives "32".
			starsGained+=PlayerPrefs.GetInt(GlobalVariables.sStarsGainedInEachLevel+count);
		}
		// A missing key defaults to 1 here. For example, 3 levels, 200 coins, 2 trains and stars
		// 3, 2, 0 produce "3_200_2_320".
		string saveData=PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels,1)+"_"+PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable,1)+"_"+PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked,1)+"_"+starsGained;
		byte[] gameData = Encoding.UTF8.GetBytes(saveData);

	}
}
