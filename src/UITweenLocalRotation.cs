/*
 * Rotates the local Euler angles between from and to, snapping to the start end and tweening to
 * the other end.
 */
using UnityEngine;
using DG.Tweening;

public class UITweenLocalRotation : UITween 
{
	public Vector3 from = new Vector3();
	public Vector3 to = new Vector3();

    public override void ToInit()
    {
        base.ToInit();

        transform.localEulerAngles = from;
    }

    public override void Play(bool forward)
    {
        transform.localEulerAngles = forward ? from : to;
        // FastBeyond360 keeps angles past 360, so going from 0 to 720 turns the object twice.
        _Tweener = transform.DOLocalRotate(forward ? to : from, duration, RotateMode.FastBeyond360);
        base.Play(forward);
    }
}
