/*
 * Adds a button that raises ClearSavedData, which GameMaster handles by wiping saves and
 * restarting.
 */
using UnityEngine;

using UnityEngine.UI;

public class ClearSaveButton : MonoBehaviour {

	void Awake () {
		var button = GetComponent<Button>();
		button.onClick.AddListener(ClearAndRestart);
	}

	void ClearAndRestart () {
		GameMaster.ClearSavedData();
	}

}
