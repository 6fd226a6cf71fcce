using UnityEngine;

/// <summary>
/// Values a scene object carries for the code that reads it, e.g. a building's id in intValue[0].
/// </summary>
public class ShareData : MonoBehaviour
{
	public int[] intValue;
}
