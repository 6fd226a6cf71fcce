using UnityEngine;

/// <summary>
/// Pointer input on what this camera sees: pressing an object goes to OnPress, moving the pressed
/// pointer farther than DragDistance pixels to OnDrag with the object under it, and a release
/// without a drag to OnClick with the object pressed (null for none).
/// </summary>
public class Camera3D : MonoBehaviour
{
	const float DragDistance = 10;

	bool _Down;
	bool _Dragging;
	Vector3 _DownPos;
	Vector3 _LastPos;
	Transform _Pressed;

	void Update()
	{
		Vector3 pointer = Input.mousePosition;
		if (!Input.GetMouseButton(0))
		{
			if (_Down && !_Dragging)
				OnClick(_Pressed);
			_Down = false;
			return;
		}
		Vector3 pos = GetComponent<Camera>().ScreenToWorldPoint(pointer);
		Collider2D collider = Physics2D.OverlapPoint(pos);
		Transform hit = collider ? collider.transform : null;
		if (!_Down)
		{
			_Down = true;
			_Dragging = false;
			_DownPos = pointer;
			_Pressed = hit;
			if (hit != null)
				OnPress(hit);
		}
		else if (Vector3.Distance(pointer, _LastPos) > 0 && (_Dragging || Vector3.Distance(pointer, _DownPos) > DragDistance))
		{
			_Dragging = true;
			if (hit != null)
				OnDrag(_Pressed, pos, hit);
		}
		_LastPos = pointer;
	}

	protected virtual void OnDrag(Transform obj, Vector3 pos, Transform hit)
	{
	}

	protected virtual void OnClick(Transform obj)
	{
	}

	protected virtual void OnPress(Transform obj)
	{
	}
}
