/*
 * Each Awake makes the newest lobby the static obj, holding gold.
 */
using UnityEngine;

public class PageLobby : MonoBehaviour {

	public static PageLobby obj = null;

	public int nGold { get; set; }

	void Awake () {
		obj = this;
	}
}
