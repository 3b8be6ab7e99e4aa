using UnityEngine;

/// <summary>
/// The game play itself is not part of this code; only the experience total that GSConfig reads.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
	public static int GAinedXp;
}
