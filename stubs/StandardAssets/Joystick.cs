// Stand-in for the Standard Assets mobile Joystick: only the members the game's scripts use.
using UnityEngine;

/// <summary>
/// position is in -1..1: the offset of the held touch from where it began, over radius pixels,
/// at most length 1. A touch is taken when it is inside touchZone (screen pixels, default the
/// left half of the screen) and followed until it ends; with no touch position is zero.
/// </summary>
public class Joystick : MonoBehaviour
{
	public Vector2 position;
	public Rect touchZone;
	public float radius = 100f;

	int fingerId = -1;
	Vector2 start;

	void Start()
	{
		if(touchZone.width == 0f)
			touchZone = new Rect(0f, 0f, Screen.width / 2f, Screen.height);
	}

	void Update()
	{
		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
				continue;
			if(fingerId == -1 && touchZone.Contains(t.position))
			{
				fingerId = t.fingerId;
				start = t.position;
			}
			if(t.fingerId == fingerId)
			{
				Vector2 offset = (t.position - start) / radius;
				position = offset.magnitude > 1f ? offset.normalized : offset;
				return;
			}
		}
		fingerId = -1;
		position = Vector2.zero;
	}
}
