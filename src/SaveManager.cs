/*
 * Writes the three rebirth counters from Info.rebirth to PlayerPrefs under their field names.
 */
using UnityEngine;

public class SaveManager {

	public static void SaveRebirth () {
		PlayerPrefs.SetInt ("nNewStone", Info.rebirth.nNewStone);
		PlayerPrefs.SetInt ("nNewMedal", Info.rebirth.nNewMedal);
		PlayerPrefs.SetInt ("nRuby", Info.rebirth.nRuby);
	}
}
