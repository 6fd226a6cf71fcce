using System.Collections;
using UnityEngine;

/// <summary>
/// The 2D view's camera control: tweens the camera's orthographic size and the view's position,
/// and shakes it.
/// </summary>
public class Camera2D : MonoBehaviour
{
	Coroutine _SizeCoroutine;
	Coroutine _PosCoroutine;

	public void TweenSizeTo(float size, float time)
	{
		if (_SizeCoroutine != null)
		{
			StopCoroutine(_SizeCoroutine);
		}
		_SizeCoroutine = StartCoroutine(SizeTo(GetComponent<Camera>(), size, time));
	}

	public void TweenPosTo(Vector3 pos, float time)
	{
		if (_PosCoroutine != null)
		{
			StopCoroutine(_PosCoroutine);
		}
		_PosCoroutine = StartCoroutine(PosTo(pos, time));
	}

	/// <summary>
	/// Moves the view to a random offset within range every interval seconds for time seconds,
	/// then puts it back.
	/// </summary>
	public void Shake(float range, float time, float interval)
	{
		StartCoroutine(Shaking(range, time, interval));
	}

	IEnumerator SizeTo(Camera camera, float size, float time)
	{
		float from = camera.orthographicSize;
		for (float t = 0; t < time; t += Time.deltaTime)
		{
			camera.orthographicSize = from + (size - from) * t / time;
			yield return null;
		}
		camera.orthographicSize = size;
	}

	IEnumerator PosTo(Vector3 pos, float time)
	{
		Vector3 from = transform.position;
		for (float t = 0; t < time; t += Time.deltaTime)
		{
			transform.position = Vector3.Lerp(from, pos, t / time);
			yield return null;
		}
		transform.position = pos;
	}

	IEnumerator Shaking(float range, float time, float interval)
	{
		Vector3 center = transform.position;
		for (float t = 0; t < time; t += interval)
		{
			transform.position = center + new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0);
			yield return new WaitForSeconds(interval);
		}
		transform.position = center;
	}
}
