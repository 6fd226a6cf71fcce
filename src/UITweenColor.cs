/*
 * Sets the starting colour of a UI Graphic, or of a SpriteRenderer when the object has no Graphic,
 * whenever the tween is reset through ToInit.
 */
using UnityEngine;
using DG.Tweening;

public class UITweenColor : UITween 
{
    UnityEngine.UI.Graphic _Graphic;
    SpriteRenderer _SpriteRender;

    public Color from = Color.white;
    public Color   to = Color.white;
    
    protected override void Awake()
    {
        base.Awake();
        _Graphic = GetComponent<UnityEngine.UI.Graphic>();
        // A Graphic comes first; the SpriteRenderer is looked up only when there is no Graphic,
        // and with neither component ToInit changes nothing.
        if (_Graphic == null)
        {
            _SpriteRender = GetComponent<SpriteRenderer>();
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    public override void ToInit()
    {
        base.ToInit();
        if (_Graphic != null)
        {
            _Graphic.color = from;
        }
        else if (_SpriteRender != null)
        {
            _SpriteRender.color = from;
        }
    }
}
