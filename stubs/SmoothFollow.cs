// Stand-in for the engine's standard camera script, which can't be had here: each LateUpdate the
// camera takes its place behind and above its target and looks at it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 5f;

	void LateUpdate()
	{
		if (!target)
			return;
		transform.position = target.position + new Vector3(0f, height, -distance);
		transform.LookAt(target);
	}
}
