/*
 * Ends a round: clears player's spawnSate, shows the game-over background, and saves scoreRoomN as
 * highScoreRoomN only when strictly higher.
 */
using UnityEngine;

public class UI : MonoBehaviour {
	public int selectedRoom;

	public void gameOver(){
		player gamePlayer = GetComponent<player>();
		gamePlayer.spawnSate = false;
		gamePlayer.gameOverbackground.SetActive(true);
		if(PlayerPrefs.GetInt("scoreRoom"+selectedRoom) > PlayerPrefs.GetInt("highScoreRoom"+selectedRoom)){
			PlayerPrefs.SetInt("highScoreRoom"+selectedRoom,PlayerPrefs.GetInt("scoreRoom"+selectedRoom));
			PlayerPrefs.Save();
		}
	}
}
