/*
 * On click, calls the named method on the receiver GameObject through SendMessage, passing the
 * message string.
 */
using UnityEngine;

public class ButtonPress : MonoBehaviour {
	public GameObject receiver;
	public string _function;
	public string message;

	private void Start() { }

	private void Update() { }

	private void OnClick() {
		// The receiver must be set, in the inspector or through SetReceiver, before any click.
		receiver.SendMessage(_function, this.message);
	}

	public void SetReceiver(GameObject rec) {
		this.receiver = rec;
	}
}
