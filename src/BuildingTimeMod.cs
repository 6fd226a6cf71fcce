/*
 * Runs a once-per-second countdown for one building, filling a progress bar and showing formatted
 * remaining time measured against fruit.serverTime. SetTime stores the index and times and stops
 * any running refresh. It starts RefreshTime only when both times are nonzero and the object is
 * active in the hierarchy. OnEnable replays the stored values, so a countdown that was cut short
 * by deactivation resumes when the object is shown again.
 */
using System.Collections;
using UnityEngine;

public class BuildingTimeMod : MonoBehaviour {

    public UIProgress timeProgress;
    public UIText timeLeftText;

    private int _FinishTime;
    private int _TotalTime;
    private float _StartTimeLeft;
    private Coroutine _RefreshCoroutine;
    private int _Index = -1;

    public void SetTime(int index, int finishTime, int totalTime)
    {
        _Index = index;
        if (_RefreshCoroutine != null)
        {
            StopCoroutine(_RefreshCoroutine);
        }

        // Zero times are kept too, so OnEnable does not restart the countdown they ended.
        _FinishTime = finishTime;
        _TotalTime = totalTime;

        if ((finishTime == 0) || (totalTime == 0))
        {
            return;
        }

        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        _StartTimeLeft = _FinishTime - fruit.serverTime;
        _RefreshCoroutine = StartCoroutine(RefreshTime());
    }

    void OnEnable()
    {
        SetTime(_Index, _FinishTime, _TotalTime);
    }

    IEnumerator RefreshTime()
    {
        int left = 0;
        while (_FinishTime != 0)
        {
            left = _FinishTime - fruit.serverTime;
            left = Mathf.Max(0, left);
            left = Mathf.Min(left, _TotalTime);
            // Left is clamped to [0, _TotalTime], so progress is the elapsed fraction in [0, 1]:
            // with a total of 100 and 25 seconds left, it is 1 - 25/100 = 0.75.
            float progress = 1f - ((float)left / (float)_TotalTime);
            progress = Mathf.Max(0f, progress);
            timeProgress.SetValue(progress);
            timeLeftText.text = (string)LuaFun.timeFormat.Call((double)left)[0];
            // Each tick also passes the index, remaining and total time to the Lua side.
            LuaFun.buildingSetTime.Call(_Index, left, _TotalTime);
            // The zero-time update is shown once before the loop ends.
            if (left == 0)
            {
                _FinishTime = 0;
                break;
            }

            yield return new WaitForSeconds(1f);
        }
    }
}
