using UnityEngine;

/// <summary>
/// A camera's image effect that blurs the screen: the renderer hands each frame's image to
/// OnRenderImage, which blurs a quarter-size copy by four-tap passes, each spread BlurSize wider
/// than the one before, and draws it back.
/// </summary>
public class ScreenBlur : MonoBehaviour
{
	const int Iterations = 3;

	public Shader BlurBoxShader;
	public float BlurSize;

	Material _Material;

	/// <summary>
	/// One pass: each pixel of dst averages the four pixels of src at the corners of a square
	/// around it.
	/// </summary>
	public void FourTapCone(RenderTexture src, RenderTexture dst, int iteration)
	{
		if (_Material == null)
		{
			_Material = new Material(BlurBoxShader);
		}
		float d = 0.5f + iteration * BlurSize;
		Graphics.BlitMultiTap(src, dst, _Material, new Vector2(-d, -d), new Vector2(-d, d), new Vector2(d, d), new Vector2(d, -d));
	}

	/// <summary>
	/// Also blurs the image an ImageScreenBlur keeps.
	/// </summary>
	internal void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		RenderTexture a = RenderTexture.GetTemporary(source.width / 4, source.height / 4);
		RenderTexture b = RenderTexture.GetTemporary(a.width, a.height);
		Graphics.Blit(source, a);
		for (int i = 0; i < Iterations; i++)
		{
			FourTapCone(a, b, i);
			RenderTexture t = a;
			a = b;
			b = t;
		}
		Graphics.Blit(a, destination);
		RenderTexture.ReleaseTemporary(a);
		RenderTexture.ReleaseTemporary(b);
	}

	public void OnDisable()
	{
		if (_Material)
		{
			Destroy(_Material);
		}
	}
}
