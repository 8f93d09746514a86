using UnityEngine;

/// <summary>
/// Carries tokens, best score and the monsters between the menu and the game scene; mainMenu
/// creates one and keeps it with DontDestroyOnLoad.
/// </summary>
public class variablePasser : MonoBehaviour {
	// True until the first passer exists, so later menu loads find the kept one.
	public static bool createOnce = true;
	
	public int playerTokens;
	public int playerHighScore;
	public int monsterPicked;
	// One entry per monster; monster 0 is always unlocked.
	public bool[] monsterUnlocked = new bool[] {true, false, false, false, false};
	public int[] monsterCost = new int[] {0, 25, 50, 75, 100};
	
	void Start () {
		createOnce = false;
	}
}
