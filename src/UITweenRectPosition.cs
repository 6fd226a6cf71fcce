/*
 * Tweens a RectTransform's anchored position between from and to, snapping to the start end before
 * each tween and resetting to from in ToInit.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(RectTransform))]
public class UITweenRectPosition : UITween
{
    RectTransform _RectTransform;

    public Vector2 from = new Vector2();
    public Vector2   to = new Vector2();
    
    protected override void Awake()
    {
        base.Awake();
        // Cached once in Awake; RequireComponent ensures the RectTransform is present.
        _RectTransform = GetComponent<RectTransform>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    public override void ToInit()
    {
        base.ToInit();
        _RectTransform.anchoredPosition = from;
    }

    public override void Play(bool forward)
    {
        _RectTransform.anchoredPosition = forward ? from : to;
        _Tweener = _RectTransform.DOAnchorPos(forward ? to : from, duration);
        base.Play(forward);
    }
}
