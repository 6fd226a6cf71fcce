/*
 * Carries a key and a parameter list that starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThreadEvent
{
    public string Key;
    public List<object> evParams = new List<object>();
}
