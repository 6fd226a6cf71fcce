/*
 * Moves the transform's local position between from and to over duration. Forward jumps to from
 * and tweens to to, backward does the reverse, and ToInit resets it to from.
 */
using UnityEngine;
using DG.Tweening;

public class UITweenLocalPosition :  UITween 
{
	public Vector3 from = new Vector3();
	public Vector3 to = new Vector3();

    public override void ToInit()
    {
        base.ToInit();

        transform.localPosition = from;
    }

    public override void Play(bool forward)
    {
        transform.localPosition = forward ? from : to;
        _Tweener = transform.DOLocalMove(forward ? to : from, duration);
        base.Play(forward);
    }
}
