/*
 * Runs HTTP GET and POST requests as coroutines through Unity's WWW and reports each outcome to a
 * ResponseDelegate. The caller must drive the returned IEnumerator, for instance with a
 * MonoBehaviour's StartCoroutine, because the class is not a component itself. The delegate gets 1
 * and the error text on failure, or 0 and the response body on success, and is skipped when null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HttpClient
{
    float m_fProgress;

    /// <summary>
    /// Every pair in post becomes a form field; post must not be null, because the loop reads it
    /// without a check.
    /// </summary>
    public IEnumerator Post(string url, Dictionary<string, string> post, ResponseDelegate responseDelegate)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> post_arg in post)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }
 
        WWW www = new WWW(url, form);
        yield return www;
        m_fProgress = www.progress;

        if (www.error != null)
        {
            if (responseDelegate != null)
            {
                responseDelegate(1, www.error);
            }
        }
        else
        {
            if (responseDelegate != null)
            {
                responseDelegate(0, www.text);
            }
        }
    }
 
    public IEnumerator Get(string url, Dictionary<string, string> get, ResponseDelegate responseDelegate)
    {
        // Builds the query string from get: {a:1, b:2} gives "?a=1&b=2". Keys and values are
        // appended as given, and a null or empty dictionary adds nothing.
        string Parameters = "";
        if (get != null && get.Count > 0)
        {
            bool first = true;
            Parameters = "?";
            foreach (KeyValuePair<string, string> get_arg in get)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    Parameters += "&";
                }
                Parameters = Parameters + get_arg.Key + "=" + get_arg.Value;
            }
        }
        else
        {
            Parameters = string.Empty;
        }

        WWW www = new WWW(url + Parameters);
        yield return www;
        m_fProgress = www.progress;

        if (www.error != null)
        {
            if (responseDelegate != null)
            {
                responseDelegate(1, www.error);
            }
        }
        else
        {
            if (responseDelegate != null)
            {
                responseDelegate(0, www.text);
            }
        }
    }

    /// <summary>
    /// Holds the progress read when the latest request finished, and 0 before any request has
    /// finished.
    /// </summary>
    public float getProgress()
    {
        return m_fProgress;
    }

    public delegate void ResponseDelegate(int error, string response);
}
