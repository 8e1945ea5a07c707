/*
 * Spins target, or this object when target is null, about its vertical axis while dragged, and
 * keeps the drag from counting as a click.
 */
using UnityEngine;

public class SpinRoleModel : MonoBehaviour {
	public float speed = 1;
	public Transform target;
	private Transform mTrans;

	void Start () {
		mTrans = transform;
	}
	
	void Update () {
	}

	void OnDrag(Vector2 delta)
	{
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
		if (target != null) {
			// A 20-unit rightward drag at speed 1 turns −10°.
			target.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * target.localRotation;
		} else {
			mTrans.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * mTrans.localRotation;
		}
	}
	
	void OnClick()
	{
	}
}
