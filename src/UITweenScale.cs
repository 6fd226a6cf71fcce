/*
 * Tweens localScale between from and to, snapping to the start end first; both default to (0,0,0),
 * which ToInit applies as it stands.
 */
using UnityEngine;
using DG.Tweening;

public class UITweenScale : UITween 
{
	public Vector3 from = new Vector3();
    public Vector3   to = new Vector3();
 
    protected override void OnEnable()
    {
        base.OnEnable();
    }

    public override void ToInit()
    {
        base.ToInit();

        transform.localScale = from;
    }

    public override void Play(bool forward)
    {
        transform.localScale = forward ? from : to;
        _Tweener = transform.DOScale(forward ? to : from, duration);
    
        base.Play(forward);
    }
}
