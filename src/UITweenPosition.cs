/*
 * Tweens the world position between from and to; Play snaps to the start end first, and ToInit
 * puts the object at from.
 */
using UnityEngine;
using DG.Tweening;

public class UITweenPosition : UITween 
{
	public Vector3 from = new Vector3();
	public Vector3 to = new Vector3();

    public override void ToInit()
    {
        base.ToInit();

        transform.position = from;
    }

    public override void Play(bool forward)
    {
        transform.position = forward ? from : to;
        _Tweener = transform.DOMove(forward ? to : from, duration);

        base.Play(forward);
    }
}
