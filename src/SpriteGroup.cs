/*
 * Applies the alpha field to the SpriteRenderers collected once in Awake, rewriting them in
 * LateUpdate only when the value changes.
 */
using UnityEngine;

public class SpriteGroup : MonoBehaviour {
    public float alpha = 1;
    /// <summary>
    /// Starting at 1 means sprites keep their own alpha until alpha differs from 1.
    /// </summary>
    private float _OldAlpha = 1;
    private SpriteRenderer[] _Sprites;

    void Awake()
    {
        _Sprites = GetComponentsInChildren<SpriteRenderer>();
    }
	
	// Update is called once per frame
	void LateUpdate () {
	    if(_OldAlpha != alpha)
        {
            _OldAlpha = alpha;
            for (int i = 0; i < _Sprites.Length; ++i )
            {
                Color color = _Sprites[i].color;
                color.a = alpha;
                _Sprites[i].color = color;
            }
        }
	}
}
