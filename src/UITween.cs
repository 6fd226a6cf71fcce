using UnityEngine;
using DG.Tweening;

/// <summary>
/// Base of the UI tweens. Enabling snaps the target to its start through ToInit; Play in each
/// subclass snaps to the start end and tweens to the other over duration, keeping the tween in
/// _Tweener.
/// </summary>
public class UITween : MonoBehaviour
{
    public float duration;
    protected Tweener _Tweener;

    protected virtual void Awake()
    {
    }

    protected virtual void OnEnable()
    {
        ToInit();
    }

    public virtual void ToInit()
    {
        // A running tween would carry the target off its start again.
        if (_Tweener != null)
        {
            _Tweener.Kill();
            _Tweener = null;
        }
    }

    public virtual void Play(bool forward)
    {
    }
}
