/*
 * Fades a CanvasGroup's alpha between from and to with DOTween; the RequireComponent attribute
 * ensures the group exists.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(CanvasGroup))]
public class UITweenFade : UITween
{
    private CanvasGroup _canvasGroup;

    public float from = 1;
    public float to = 0;

    protected override void Awake()
    {
        base.Awake();
        _canvasGroup = GetComponent<CanvasGroup>();
    }

    protected override void OnEnable () 
    {
        base.OnEnable();
    }

    public override void ToInit()
    {
        base.ToInit();

        _canvasGroup.alpha = from;
    }

    public override void Play(bool forward)
    {
        // Play snaps to the start value first: with from 1 and to 0, Play(false) sets alpha to 0
        // and fades back to 1.
        _canvasGroup.alpha = forward ? from : to;
        _Tweener = _canvasGroup.DOFade(forward ? to : from, duration);

        base.Play(forward);
    }
}
