/*
 * Delayed strike. Content is placed at the target while hidden and shown after delay seconds.
 * Moving returns true after delay plus playTime seconds, which is 3 by default.
 */
using UnityEngine;

public class Bullet_Strike : Bullet
{
	public float delay = 1f;
	public float playTime = 2f;

	public GameObject content;
	private float _Timer = 0;

    protected override void Reset()
    {
        base.Reset();
		content.SetActive(false);
		_Timer = 0;
		content.transform.position = _TargetPosition;
    }

	protected override bool Moving()
	{
		if (_Timer >= delay)
		{
			content.SetActive(true);
		}

		if (_Timer >= delay + playTime)
		{
			return true;
		}

		_Timer += Time.deltaTime;
		return false;
	}
}
