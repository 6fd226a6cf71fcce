/*
 * Drives a five-bar connection indicator from the round-trip time of a ping sent through a Lua
 * function. After Begin, one coroutine sends a ping every loopSec seconds once the previous one is
 * answered, and another re-reads the elapsed time three times a second while a ping is
 * outstanding. Response closes a round trip. Both paths feed milliseconds into PingState, which
 * also reports to Lua with codes 1 and 2.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ShowPing : MonoBehaviour
{
    public UnityEngine.UI.Image[] m_stateImage;
    /// <summary>
    /// Ticks at which the current ping was sent; set to zero once it is answered or reset.
    /// </summary>
    private long sendTime;
    /// <summary>
    /// Starts true so the first PingLogic tick sends; false means a ping is outstanding and blocks
    /// further sends.
    /// </summary>
    private bool m_isResponse = true;
    /// <summary>
    /// Seconds between send attempts; the first send also waits this long after Begin.
    /// </summary>
    public int loopSec = 5;
    /// <summary>
    /// Band last painted, from 1 to 6; the initial 0 matches none, so the first PingState call
    /// always paints.
    /// </summary>
    private int m_laststate;
    /// <summary>
    /// Set once code 2 has been sent for a long wait; the next time that falls in a band clears it
    /// and sends code 1.
    /// </summary>
    private bool m_isNotify;
    /// <summary>
    /// Kept so Pause can stop the exact coroutines that Begin started.
    /// </summary>
    private IEnumerator m_pingLogic;
    private IEnumerator m_pingCheck;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Fields are not reset here, so a ping outstanding before Pause keeps aging; calling Begin
    /// twice without Pause leaves the first pair of loops running beyond Pause's reach.
    /// </summary>
    public void Begin()
    {
        m_pingLogic = PingLogic();
        m_pingCheck = PingCheck();
        StartCoroutine(m_pingLogic);
        StartCoroutine(m_pingCheck);
    }

    public void Pause()
    {
        if (m_pingLogic != null)
            StopCoroutine(m_pingLogic);
        if (m_pingCheck != null)
            StopCoroutine(m_pingCheck);
    }

    IEnumerator PingLogic()
    {
        while (true)
        {
            yield return new WaitForSeconds(loopSec);

            // A new ping goes out only after Response, or the 300-second reset in PingState, sets
            // this flag again.
            if (m_isResponse)
            {
                m_isResponse = false;
                LuaFun.ping.Call(0);
                sendTime = System.DateTime.Now.Ticks;
            }
        }
    }

    IEnumerator PingCheck()
    {
        while (true)
        {
            yield return new WaitForSeconds(1 / 3.0f);

            if (!m_isResponse)
            {
                // DateTime ticks are 100 ns, so 25,000,000 ticks give 2500 ms, which lands in band
                // 2 with four green bars.
                long offsetTime = (System.DateTime.Now.Ticks - sendTime) / 10000; //10000为一毫秒
                PingState(offsetTime);
            }
        }
    }

    /// <summary>
    /// The first matching branch wins, so each later test only needs its upper bound: under 1000 ms
    /// is band 1, under 5000 band 2, 10000 band 3, 50000 band 4, 100000 band 5, 200000 band 6 with
    /// no bars. Images 0 to 4 must exist.
    /// </summary>
    private void PingState(long t)
    {
        if (t >= 0 && t < 1000)//0~1秒为优:5格绿色
        {
            // Repaints only on a band change, so polling does not reset colors and active states
            // each time.
            if (m_laststate != 1)
            {
                m_laststate = 1;
                m_stateImage[0].color = new Color(0, 1, 0, 1);
                m_stateImage[1].color = new Color(0, 1, 0, 1);
                m_stateImage[2].color = new Color(0, 1, 0, 1);
                m_stateImage[3].color = new Color(0, 1, 0, 1);
                m_stateImage[4].color = new Color(0, 1, 0, 1);
                m_stateImage[0].gameObject.SetActive(true);
                m_stateImage[1].gameObject.SetActive(true);
                m_stateImage[2].gameObject.SetActive(true);
                m_stateImage[3].gameObject.SetActive(true);
                m_stateImage[4].gameObject.SetActive(true);
            }

            if (m_isNotify)
            {
                m_isNotify = false;
                LuaFun.ping.Call(1);
            }
        }
        else if (t > 0 && t < 5000)//1~5秒为良:4格绿色
        {
            if (m_laststate != 2)
            {
                m_laststate = 2;
                m_stateImage[0].color = new Color(0, 1, 0, 1);
                m_stateImage[1].color = new Color(0, 1, 0, 1);
                m_stateImage[2].color = new Color(0, 1, 0, 1);
                m_stateImage[3].color = new Color(0, 1, 0, 1);
                m_stateImage[0].gameObject.SetActive(true);
                m_stateImage[1].gameObject.SetActive(true);
                m_stateImage[2].gameObject.SetActive(true);
                m_stateImage[3].gameObject.SetActive(true);
                m_stateImage[4].gameObject.SetActive(false);
            }

            if (m_isNotify)
            {
                m_isNotify = false;
                LuaFun.ping.Call(1);
            }
        }
        else if (t > 0 && t < 10000)//5~10秒为一般:3格黄色
        {
            if (m_laststate != 3)
            {
                m_laststate = 3;
                m_stateImage[0].color = new Color(1, 1, 0, 1);
                m_stateImage[1].color = new Color(1, 1, 0, 1);
                m_stateImage[2].color = new Color(1, 1, 0, 1);
                m_stateImage[0].gameObject.SetActive(true);
                m_stateImage[1].gameObject.SetActive(true);
                m_stateImage[2].gameObject.SetActive(true);
                m_stateImage[3].gameObject.SetActive(false);
                m_stateImage[4].gameObject.SetActive(false);
            }

            if (m_isNotify)
            {
                m_isNotify = false;
                LuaFun.ping.Call(1);
            }
        }
        else if (t > 0 && t < 50000)//10~50秒为差:2格黄色
        {
            if (m_laststate != 4)
            {
                m_laststate = 4;
                m_stateImage[0].color = new Color(1, 1, 0, 1);
                m_stateImage[1].color = new Color(1, 1, 0, 1);
                m_stateImage[0].gameObject.SetActive(true);
                m_stateImage[1].gameObject.SetActive(true);
                m_stateImage[2].gameObject.SetActive(false);
                m_stateImage[3].gameObject.SetActive(false);
                m_stateImage[4].gameObject.SetActive(false);
            }

            if (m_isNotify)
            {
                m_isNotify = false;
                LuaFun.ping.Call(1);
            }
        }
        else if (t > 0 && t < 100000)//50~100秒为极差:1格红色
        {
            if (m_laststate != 5)
            {
                m_laststate = 5;
                m_stateImage[0].color = new Color(1, 0, 0, 1);
                m_stateImage[0].gameObject.SetActive(true);
                m_stateImage[1].gameObject.SetActive(false);
                m_stateImage[2].gameObject.SetActive(false);
                m_stateImage[3].gameObject.SetActive(false);
                m_stateImage[4].gameObject.SetActive(false);
            }

            if (m_isNotify)
            {
                m_isNotify = false;
                LuaFun.ping.Call(1);
            }
        }
        else if (t > 0 && t < 200000)//超时
        {
            if (m_laststate != 6)
            {
                m_laststate = 6;
                m_stateImage[0].gameObject.SetActive(false);
                m_stateImage[1].gameObject.SetActive(false);
                m_stateImage[2].gameObject.SetActive(false);
                m_stateImage[3].gameObject.SetActive(false);
                m_stateImage[4].gameObject.SetActive(false);
            }

            if (m_isNotify)
            {
                m_isNotify = false;
                LuaFun.ping.Call(1);
            }
        }
        else if (t < 0)
        {
            // A negative time always clears the flag and sends code 1, whether or not code 2 was
            // sent.
            m_isNotify = false;
            LuaFun.ping.Call(1);
        }
        else if (!m_isNotify)
        {
            // Reached at 200000 ms or more; code 2 goes out once, and later polls fall through to
            // the next test.
            m_isNotify = true;
            LuaFun.ping.Call(2);
        }
        else if (t > 300000)//超时300秒
        {
            // Past 300000 ms the ping is abandoned: PingState(0) paints band 1 and, with the flag
            // set, clears it and sends code 1. Between 200000 and 300000 ms, once flagged, calls
            // do nothing.
            PingState(0);
            m_isResponse = true;
            sendTime = 0;
        }
    }

    public void Response()
    {
        // Called when the reply arrives. The bars are painted before m_isResponse lets PingLogic
        // send again. With no ping outstanding (send time 0) the reply counts as immediate.
        long t = sendTime == 0 ? 0 : (System.DateTime.Now.Ticks - sendTime) / 10000; //10000为一毫秒
        PingState(t);
        m_isResponse = true;
        sendTime = 0;
    }
}
