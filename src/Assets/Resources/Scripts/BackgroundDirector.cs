/*
 * Starts the boss background hidden, then fades it in when a newly started level is a boss level
 * and out otherwise.
 */
using UnityEngine;

public class BackgroundDirector : MonoBehaviour {

    public AlphaGroup bossBackground;

	void Awake() {
        GameMaster.StartGame += OnGameStart;
	}

    void Start() {
        bossBackground.Hide();
    }

	void OnGameStart() {
        if( GameMaster.levelStats.isBoss ) {
            bossBackground.FadeIn();
        }
        else {
            bossBackground.FadeOut();
        }
    }

}
