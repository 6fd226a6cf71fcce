/*
 * Shows and updates five resource counters. Set either writes the Lua-formatted number at once or
 * animates from the last value through NumJump. It keeps one coroutine and one last value per
 * resource type.
 */
using UnityEngine;

public class ResourceMod : UIMod {

    public UIText[] resText = new UIText[5];

    private Coroutine[] _Coroutines = new Coroutine[5];
    private int[] _LastNum = new int[5];

    public void Show(int resType, bool show) {
        if (resType < 0 || resType >= 5) {
            return;
        }

        if (resText[resType] == null) {
            return;
        }

        // Toggling the parent hides the whole counter entry, not only its text.
        resText[resType].transform.parent.gameObject.SetActive(show);
    }

    public void Set(int resType, int num, bool instant, bool unformat) {
        if(resType < 0 || resType >= 5) {
            return;
        }

        if(resText[resType] == null) {
            return;
        }

        // Stops an unfinished jump so two coroutines never write the same text.
        if(_Coroutines[resType] != null) {
            StopCoroutine(_Coroutines[resType]);
        }

        // A last value of zero, which is also the starting state, skips the animation.
        if(instant || _LastNum[resType] == 0) {
            resText[resType].text = LuaFun.numFormat.Call(num, unformat)[0].ToString();
        } else {
            _Coroutines[resType] = StartCoroutine(NumJump.Jump(resText[resType], _LastNum[resType], num, unformat, 0.4f));
        }

        _LastNum[resType] = num;
    }

}
