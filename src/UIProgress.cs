using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A progress bar: the value 0..1 is the filled part of its bar image.
/// </summary>
public class UIProgress : MonoBehaviour
{
	public Image bar;

	public void SetValue(float value)
	{
		bar.fillAmount = value;
	}
}
