/*
 * A level-select button stores its level number in PlayerPrefs and then loads the shared level
 * scene. That scene can read the value back under the currentLevel key. ClickLoadLevel is the only
 * method with a body, and it has no return value or other state.
 */
using UnityEngine;

public class LvlButton : MonoBehaviour {
	/// <summary>
	/// The level this button selects. Only 1 to 21 are written to PlayerPrefs.
	/// </summary>
	public int lvl;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// For example, with lvl = 7 the method logs "Load 7", stores 7 under currentLevel, saves, and
	/// then loads fortressBuilder2.
	/// </summary>
	public void ClickLoadLevel()
	{
		// All 21 cases run the same three statements. A value outside 1 to 21 matches no case, so
		// nothing is stored and the previously saved currentLevel stays in effect.
		switch (lvl)
		{
		case 1:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			// Save writes the preference to persistent storage before the scene change. The choice
			// then survives even if the app quits right away.
			PlayerPrefs.Save();
			break;
		case 2:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 3:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 4:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 5:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 6:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 7:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 8:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 9:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 10:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 11:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 12:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 13:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 14:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 15:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 16:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 17:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 18:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 19:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 20:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		case 21:
			print("Load "+lvl);
			PlayerPrefs.SetInt("currentLevel",lvl);
			PlayerPrefs.Save();
			break;
		}
		// This runs for every lvl value, including ones no case handles. The scene must be listed
		// in the build settings under this exact name.
		Application.LoadLevel ("fortressBuilder2");
	}
	
}
