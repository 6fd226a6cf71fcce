using UnityEngine;
using System.Globalization;

public class CameraController : MonoBehaviour
{
    private Camera2D _Camera;

    /// <summary>
    /// Requires a City parent with a Camera2D beneath it.
    /// </summary>
    void Start()
    {
        _Camera = GetComponentInParent<City>().transform.GetComponentInChildren<Camera2D>();
    }

	/// <summary>
	/// Params are comma-separated floats. With too few fields the call does nothing, extra fields
	/// are ignored, and float.Parse throws on malformed numbers. The decimal point is a dot in any
	/// culture.
	/// </summary>
	public void Zoom(string param)
	{
		string[] strs = param.Split(',');
		if (strs.Length < 2) return;

        _Camera.TweenSizeTo(float.Parse(strs[0], CultureInfo.InvariantCulture), float.Parse(strs[1], CultureInfo.InvariantCulture));
	}

	public void Move(string param)
	{
		string[] strs = param.Split(',');
		if (strs.Length < 3) return;

        // Z is always 0.
        _Camera.TweenPosTo(new Vector3(float.Parse(strs[0], CultureInfo.InvariantCulture), float.Parse(strs[1], CultureInfo.InvariantCulture),0), float.Parse(strs[2], CultureInfo.InvariantCulture));
	}

    public void Shake(string param)
    {
        string[] strs = param.Split(',');
        if (strs.Length < 3) return;

        _Camera.Shake(float.Parse(strs[0], CultureInfo.InvariantCulture), float.Parse(strs[1], CultureInfo.InvariantCulture), float.Parse(strs[2], CultureInfo.InvariantCulture));
    }
}
