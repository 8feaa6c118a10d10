using UnityEngine;

//	HUD of a level: BalaRed reads the aim and the charge from it
//
public class HUDRed : HUD {
	// 0 fires left, 1 fires right.
	public int playerWhoIsIt;
}
