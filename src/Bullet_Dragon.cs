/*
 * Dragon bullet that never moves and only counts time. Reset chooses which child (Front or Back)
 * is shown and whether it is turned on Y, based on the owner's direction. Moving reports true once
 * lifeTime seconds have passed.
 */
using UnityEngine;

public class Bullet_Dragon : Bullet
{
    private static Bullet _Bullet;
	private float _MovingTimer;
	public float lifeTime = 2.6f;

	protected override void Reset()
    {
        base.Reset();
		_MovingTimer = 0;
		// Without an owner the timer is still cleared, but the Front/Back children and the
		// rotation keep whatever state they had before.
		if (_OwnCharactor == null) return;
		if (_OwnCharactor.currDirection == CAMP_DIRECTION.RIGHT_DOWN 
			|| _OwnCharactor.currDirection == CAMP_DIRECTION.RIGHT_UP)
		{
			transform.FindChild("Front").gameObject.SetActive(false);
			transform.FindChild("Back").gameObject.SetActive(true);
			transform.localEulerAngles = new Vector3(0, 0, 0);
		} 
		else if (_OwnCharactor.currDirection == CAMP_DIRECTION.LEFT_UP 
			|| _OwnCharactor.currDirection == CAMP_DIRECTION.LEFT_DOWN)
		{
			transform.FindChild("Front").gameObject.SetActive(true);
			transform.FindChild("Back").gameObject.SetActive(false);
			transform.localEulerAngles = new Vector3(0, 0, 0);
		}
		else if (_OwnCharactor.currDirection == CAMP_DIRECTION.RIGHT_LEFT 
			|| _OwnCharactor.currDirection == CAMP_DIRECTION.RIGHT_RIGHT)
		{
			// Horizontal directions reuse the same two children as the diagonal ones, mirrored by
			// a 180-degree Y turn.
			transform.FindChild("Front").gameObject.SetActive(true);
			transform.FindChild("Back").gameObject.SetActive(false);
			transform.localEulerAngles = new Vector3(0, 180f, 0);
		}
		else if (_OwnCharactor.currDirection == CAMP_DIRECTION.LEFT_LEFT 
			|| _OwnCharactor.currDirection == CAMP_DIRECTION.LEFT_RIGHT)
		{
			transform.FindChild("Front").gameObject.SetActive(false);
			transform.FindChild("Back").gameObject.SetActive(true);
			transform.localEulerAngles = new Vector3(0, 180f, 0);
		}
    }

	protected override bool Moving()
	{
		// The check runs before deltaTime is added. With lifeTime 2.6 and 0.5-second frames, the
		// timer reaches 3.0 on the sixth call and the seventh call returns true.
		if (_MovingTimer >= lifeTime)
		{
			return true;
		}

		_MovingTimer += Time.deltaTime;
		return false;
	}
}
