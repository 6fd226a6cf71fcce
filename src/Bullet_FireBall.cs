/*
 * Fireball that flies in a straight line from _FromPosition to _TargetPosition at moveSpeed, then
 * shows Hit for one more second before Moving returns true.
 */
using UnityEngine;

public class Bullet_FireBall : Bullet
{
	private float _MovingTimer;
	private float _MovingTimeCost;

	protected override void Reset()
    {
        base.Reset();

		Vector3 from_to_vector = (_TargetPosition - _FromPosition).normalized;
		// Turns the first child so its local +X axis points along the flight.
		transform.GetChild(0).rotation = Quaternion.FromToRotation(Vector3.right, from_to_vector);

		// For example, a 10-unit trip at moveSpeed 5 takes 2 seconds, so Moving ends once the
		// timer passes 3.
		_MovingTimeCost = (_TargetPosition - _FromPosition).magnitude / moveSpeed;
		_MovingTimer = 0;
		transform.FindChild("Fly").gameObject.SetActive(true);
		transform.FindChild("Hit").gameObject.SetActive(false);
    }

	protected override bool Moving()
	{
		if (_MovingTimer > _MovingTimeCost + 1)
		{
			return true;
		}

		if (_MovingTimer > _MovingTimeCost)
		{
			transform.FindChild("Fly").gameObject.SetActive(false);
			transform.FindChild("Hit").gameObject.SetActive(true);
		}

		_MovingTimer += Time.deltaTime;
		// Vector3.Lerp clamps t to 1, which holds the fireball at the target during the Hit
		// second.
		SetPosition(Vector3.Lerp(_FromPosition, _TargetPosition, _MovingTimer / _MovingTimeCost));
		return false;
	}
}
