/*
 * Queues distinct messages and shows them one at a time, each for about two seconds. The bar
 * slides up while a message shows and plays the attached audio as each appears.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageBarController : MonoBehaviour {

	public UILabel label;
	private float _messageTimeOut;
	private List<string> _messages;

	void Start () {
		_messages = new List<string>();
	}
	
	void Update () {
		
		if (Input.GetKeyDown(KeyCode.Space)) {
			addMessage("Message!");
		}

		// The timer runs on below -1 before the next message shows, leaving about a second's gap
		// after the bar drops.
		if (_messageTimeOut >= -1) {
			_messageTimeOut -= Time.deltaTime;
		} else {
		
			if (_messages.Count > 0) {
				label.text = _messages[0];
				_messageTimeOut = 2;
				_messages.RemoveAt(0);
				audio.Play();
			}

		}

		transform.localPosition = Vector3.Lerp(transform.localPosition,new Vector3( 0,(_messageTimeOut > 0) ? 80 : 10 ,0),Time.deltaTime * 10);
	}

	public void clearMessages () {
		_messages.Clear();
	}

	public void addMessage (string message) {
		if (!_messages.Contains(message)) {
			_messages.Add (message);
		}
		// Drops the oldest entries so that at most four messages stay queued.
		while (_messages.Count >= 5) {
			_messages.RemoveAt(0);
		}
	}
}
