/*
 * Forwards trigger enter and exit events from Player-tagged colliders to sendee with SendMessage.
 * The two string fields name the target methods, and this sensor's GameObject is passed as the
 * argument. An unset sendee or an empty name skips the call.
 */
using UnityEngine;

public class HurdleSensor : MonoBehaviour {
	public GameObject sendee;
	public string onTriggerEnterCallback;
	public string onTriggerExitCallBack;
	void Start () {
	
	}

	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag.Equals("Player")) {
			if(sendee != null && !string.IsNullOrEmpty(onTriggerEnterCallback)) {
				sendee.SendMessage(onTriggerEnterCallback, gameObject);
			}
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if(other.tag.Equals("Player")) {
			if(sendee != null && !string.IsNullOrEmpty(onTriggerExitCallBack)) {
				sendee.SendMessage(onTriggerExitCallBack, gameObject);
			}
		}
	}
}
