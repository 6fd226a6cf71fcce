/*
 * Stone that pitches up toward _TargetPosition. On each Moving call it aims at the target, tilts,
 * and steps forward. On arrival it shows Hit for one second, then returns true.
 */
using UnityEngine;

public class Bullet_Stone : Bullet
{
	private static Bullet _Bullet;
	private float _DistanceToTarget;
	private float _Timer = 1f;

	protected override void Reset()
    {
        base.Reset();
		_DistanceToTarget = Vector3.Distance(_FromPosition, _TargetPosition);
		transform.FindChild("Fly").gameObject.SetActive(true);
		transform.FindChild("Hit").gameObject.SetActive(false);
		_Timer = 1f;
    }

	protected override bool Moving()
	{
		transform.LookAt(_TargetPosition);
		// The tilt is 30 degrees at the start and shrinks toward 0 near the target. Halfway it is
		// 15, applied as -15 about X, which pitches the nose up.
		float angle = Mathf.Min(1, Vector3.Distance(transform.position, _TargetPosition) / _DistanceToTarget) * 30;
		transform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42f, 42f), 0, 0);

		float dist = Vector3.Distance(transform.position, _TargetPosition);
		if (dist < 0.1f)
		{
			transform.eulerAngles = Vector3.zero;
			transform.FindChild("Fly").gameObject.SetActive(false);
			transform.FindChild("Hit").gameObject.SetActive(true);
			if (_Timer > 0)
			{
				_Timer -= Time.deltaTime;
				return false;
			}

			return true;
		}

		// The step is capped at the remaining distance so the stone cannot overshoot.
		transform.Translate(Vector3.forward * Mathf.Min(moveSpeed * Time.deltaTime, dist));
		// The next call's LookAt replaces this spin, so it only affects how the stone is drawn
		// this frame.
		transform.rotation = Quaternion.AngleAxis(72, Vector3.right) * transform.rotation;
		return false;
	}

	public void SetRotation(Quaternion rotation)
	{
		// Keeps the X and Z Euler angles and zeroes Y.
		Vector3 rot = rotation.eulerAngles;
		rot.y = 0;
		transform.eulerAngles = rot;
	}
}
