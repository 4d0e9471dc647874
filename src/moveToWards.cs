/*
 * Moves this object each frame toward the fixed point (0, -340, 0) at a speed picked by the player
 * component's room index. When it hits an object named collider or collider2, it ends the game and
 * removes itself.
 */
using UnityEngine;

public class moveToWards : MonoBehaviour {
	public float[] roomMoveSpeed;
	public int selectedRoom;
	void Start () {
		
	}
	
	void Update () {

		//ROOMS SPEED
		roomMoveSpeed = new float[]{.9f,1,1.15f,1.25f,1.4f,1.5f,1.45f,1.32f,1.8f,1.2f,.8f,1,.95f,1.05f};

		float speed=roomMoveSpeed[Camera.main.GetComponent<player>().selectedRoom] * Time.deltaTime;	
		Debug.Log(roomMoveSpeed[Camera.main.GetComponent<player>().selectedRoom]);
		transform.position = Vector3.MoveTowards (transform.position, new Vector3(0,-340,0)
		                                         , speed);
	}
	void OnCollisionEnter2D(Collision2D coll){
		if(coll.gameObject.name=="collider"){
			selectedRoom = Camera.main.GetComponent<UI>().selectedRoom;
			Camera.main.GetComponent<UI>().gameOver();
			Camera.main.GetComponent<soundScirpts>().elektrikSound();
			Destroy(gameObject);
		}
		else if(coll.gameObject.name=="collider2"){
			Camera.main.GetComponent<UI>().gameOver();
			Destroy(gameObject);
		}
	}
}
