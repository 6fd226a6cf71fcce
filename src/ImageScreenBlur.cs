using UnityEngine;

/// <summary>
/// A camera's image effect that holds the screen still and blurred, behind a window: the first
/// image the renderer hands it after Refresh is blurred by the ScreenBlur beside it and kept, and
/// the kept image is drawn in each frame's place until the next Refresh.
/// </summary>
[RequireComponent(typeof(ScreenBlur))]
public class ImageScreenBlur : MonoBehaviour
{
	RenderTexture _Image;

	public void Refresh()
	{
		if (_Image)
		{
			Destroy(_Image);
		}
		_Image = null;
	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		if (_Image == null)
		{
			_Image = new RenderTexture(source.width, source.height, 0);
			GetComponent<ScreenBlur>().OnRenderImage(source, _Image);
		}
		Graphics.Blit(_Image, destination);
	}
}
