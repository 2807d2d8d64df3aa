using UnityEngine;
using System.Collections;

// The camera shake. Once enabled, it moves its transform a little side to side for about half a
// second, puts it back and disables itself.
public class Headbobber : MonoBehaviour
{
	public float duration = 0.5f;
	public float amount = 0.1f;
	private float endTime = -1;
	private Vector3 restPosition;

	void Update () {
		if (endTime < 0) {
			endTime = Time.time + duration;
			restPosition = transform.localPosition;
		}
		if (Time.time < endTime) {
			Vector3 pos = restPosition;
			pos.x += (Time.frameCount % 2 == 0) ? amount : -amount;
			transform.localPosition = pos;
		} else {
			transform.localPosition = restPosition;
			endTime = -1;
			enabled = false;
		}
	}
}
