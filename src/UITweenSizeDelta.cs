/*
 * Tweens the RectTransform's sizeDelta between from and to, looking the component up on each call;
 * forward snaps to from and then resizes toward to.
 */
using UnityEngine;
using DG.Tweening;

public class UITweenSizeDelta : UITween 
{
	public Vector2 from = new Vector2();
	public Vector2 to = new Vector2();

    public override void ToInit()
    {
        base.ToInit();
        GetComponent<RectTransform>().sizeDelta = from;
    }

    public override void Play(bool forward)
    {
        GetComponent<RectTransform>().sizeDelta = forward ? from : to;

        _Tweener = GetComponent<RectTransform>().DOSizeDelta(forward ? to : from, duration);

        base.Play(forward);
    }
}
