// Stand-in for the SmoothFollow camera script that the menu and level cameras carry: in
// LateUpdate it moves its transform behind and above the target, damping height and turn, and
// looks at the target.
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 10;
	public float height = 5;
	public float heightDamping = 2;
	public float rotationDamping = 3;

	public void LateUpdate() {
		if (!target)
			return;
		float angle = Mathf.LerpAngle(transform.eulerAngles.y, target.eulerAngles.y, rotationDamping * Time.deltaTime);
		float y = Mathf.Lerp(transform.position.y, target.position.y + height, heightDamping * Time.deltaTime);
		Vector3 pos = target.position - Quaternion.Euler(0, angle, 0) * Vector3.forward * distance;
		pos.y = y;
		transform.position = pos;
		transform.LookAt(target);
	}
}
