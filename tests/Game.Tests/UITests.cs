/*
 * Builds UI components in code the way their prefabs lay them out and hands them to small Lua
 * scripts booted by GameBoot. After stepping frames, the tests check positions, alphas, layout,
 * sent events, recorded data, blurred screens and cached downloads. The download test serves PNGs
 * encoded with SkiaSharp from a local HttpListener on a free loopback port.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using SkiaSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The UI components as their prefabs hold them, handed to the Lua entry, which drives them through
// their wraps.
public class UITests
{
	[Fact]
	public void TweenPositionPlaysForwardToItsEndAndBackToItsStart()
	{
		using (var game = new GameBoot(@"
function play(tween, forward)
	tween.from = { x = 1, y = 2, z = 0 }
	tween.to = { x = 3, y = -2, z = 0 }
	tween:Play(forward)
end"))
		{
			var tween = new GameObject("Tween").AddComponent<UITweenPosition>();
			tween.duration = 0.5f;
			game.Call("play", tween, true);
			// Play(true) moves the transform to from at once, before any frame has run.
			Assert.Equal(new Vector3(1, 2, 0), tween.transform.position);
			GameBoot.Frames(8);
			// Eight frames are about half of the 0.5-second duration, so x should be near 2,
			// midway between 1 and 3; the range allows for frame timing.
			Assert.InRange(tween.transform.position.x, 1.5f, 2.5f);
			GameBoot.Frames(8);
			Assert.Equal(new Vector3(3, -2, 0), tween.transform.position);
			// Playing backward runs from the to position back to from over the same duration.
			game.Call("play", tween, false);
			GameBoot.Frames(16);
			Assert.Equal(new Vector3(1, 2, 0), tween.transform.position);
			Object.Destroy(tween.gameObject);
		}
	}

	[Fact]
	public void TweenFadeFadesItsCanvasGroup()
	{
		using (var game = new GameBoot("function play(fade) fade.duration = 1 fade:Play(true) end"))
		{
			var fade = new GameObject("Fade").AddComponent<UITweenFade>();
			// The CanvasGroup is read from the same GameObject without adding one, so UITweenFade
			// has to provide it itself.
			CanvasGroup group = fade.GetComponent<CanvasGroup>();
			game.Call("play", fade);
			GameBoot.Frames(15);
			// Fifteen frames into a one-second fade, alpha is about 0.5, checked to two decimal
			// places, and 16 more frames end the fade at 0.
			Assert.Equal(0.5f, group.alpha, 2);
			GameBoot.Frames(16);
			Assert.Equal(0f, group.alpha);
			Object.Destroy(fade.gameObject);
		}
	}

	[Fact]
	public void RichTextListsItsContentOverlaysItsLinkAndIconAndSendsTheClickToItsModule()
	{
		using (var game = new GameBoot(@"
events = {}
ChatMod = {}
function ChatMod.OnEvent(kind, a, b)
	if kind == 10 then b = b.Value .. ' ' .. tostring(b.Type == UIRichText.RichContentType.LinkText) end
	events[#events + 1] = kind .. ' ' .. a .. ' ' .. b
end
function show(rich) rich.text = ""Go to <gh TYPE='1' CONTENT='castle' VALUE='42'/> now <gh TYPE='2' CONTENT='icon,28' VALUE=''/>"" end
function sent() return table.concat(events, ';') end"))
		{
			// The prefab: a module holding the text, whose inactive child is the overlay model.
			var mod = new GameObject("ChatMod").AddComponent<UIMod>();
			var rich = new GameObject("Text").AddComponent<UIRichText>();
			rich.transform.SetParent(mod.transform);
			rich.rectTransform.sizeDelta = new Vector2(280, 40);
			// uiMod and controlID route the text's events: they reach ChatMod.OnEvent, and the
			// first event carries the id 3 as its second value.
			rich.uiMod = mod;
			rich.controlID = 3;
			rich.maskModel = new GameObject("Mask");
			rich.maskModel.AddComponent<Button>();
			rich.maskModel.AddComponent<Image>();
			rich.maskModel.SetActive(false);
			rich.maskModel.transform.SetParent(rich.transform);
			// Setting text parses each gh tag: TYPE 1 becomes a LinkText part with CONTENT as its
			// text and VALUE as its value, TYPE 2 becomes an Image part, and the plain text around
			// the tags becomes Normal parts.
			game.Call("show", rich);
			Assert.Equal(new[] { "Go to |Normal|", "castle|LinkText|42", " now |Normal|", "icon,28|Image|" },
				rich.Contents.Select(c => c.PureText + "|" + c.Type + "|" + c.Value));
			GameBoot.Frames(2);
			// One line of 14 pixels, 7 per character; the link's overlay covers the six characters after
			// "Go to ", the icon's a space, four dots for its 28 pixels and a space.
			Assert.Equal("9 3 14.0", game.Call("sent")[0]);
			// Child 0 is the inactive mask model; the link overlay and the icon are added after it
			// as children 1 and 2.
			RectTransform mask = (RectTransform)rich.transform.GetChild(1), icon = (RectTransform)rich.transform.GetChild(2);
			// The link starts after the six characters of "Go to ", 6 × 7 = 42 pixels, and
			// "castle" is six characters, so it is 42 pixels wide as well.
			Assert.Equal(new Vector2(42, 0), (Vector2)mask.localPosition);
			Assert.Equal(new Vector2(42, 15), mask.sizeDelta);
			// The icon starts after "Go to ", "castle" and " now ", which is 6 + 6 + 5 = 17
			// characters, so 17 × 7 = 119 pixels; it is named by the part of CONTENT before the
			// comma.
			Assert.Equal(new Vector2(119, 0), (Vector2)icon.localPosition);
			Assert.Equal(new Vector2(42, 15), icon.sizeDelta);
			Assert.Equal("icon", icon.GetComponent<Image>().sprite.name);
			// Clicking the overlay's button sends OnEvent kind 10, whose third argument is the
			// link's content part: Value 42 and Type LinkText.
			mask.GetComponent<Button>().onClick.Invoke();
			Assert.Equal("9 3 14.0;10 1 42 true", game.Call("sent")[0]);
			Object.Destroy(mod.gameObject);
		}
	}

	[Fact]
	public void PingBarsDropAsTheWaitGrowsAndPingsGoOutEveryLoop()
	{
		using (var game = new GameBoot(@"
pings = {}
function ping(state) pings[#pings + 1] = state end
function begin(p) p.loopSec = 1 p:Begin() end
function respond(p) p:Response() end
function sent() return table.concat(pings, ',') end"))
		{
			// The prefab: five bars under the ping display.
			var ping = new GameObject("Ping").AddComponent<ShowPing>();
			ping.m_stateImage = Enumerable.Range(0, 5).Select(i => new GameObject("bar" + i).AddComponent<Image>()).ToArray();
			// green counts the bars that are shown and colored pure green.
			System.Func<int> green = () => ping.m_stateImage.Count(b => b.gameObject.activeSelf && b.color.Equals(new Color(0, 1, 0, 1)));
			game.Call("begin", ping);
			// With loopSec set to 1, 35 frames are enough for the first ping to go out, with state
			// 0.
			GameBoot.Frames(35);
			Assert.Equal("0", game.Call("sent")[0]);
			GameBoot.Frames(11);
			// Shortly after the ping, with little real time gone, all five bars are green.
			Assert.Equal(5, green());
			// The wait is measured on the clock.
			Thread.Sleep(1100);
			GameBoot.Frames(11);
			// After more than a second of real waiting without a response, one bar drops, and the
			// last bar is the one hidden.
			Assert.Equal(4, green());
			Assert.False(ping.m_stateImage[4].gameObject.activeSelf);
			// Response ends the wait, and the next loop sends a second ping, again with state 0.
			game.Call("respond", ping);
			GameBoot.Frames(35);
			Assert.Equal("0,0", game.Call("sent")[0]);
			Object.Destroy(ping.gameObject);
		}
	}

	[Fact]
	public void RecordingIsReadBackFrameByFrame()
	{
		using (var game = new GameBoot(@"
got = {}
function RecUtil.OnOpData(...) got[#got + 1] = 'op ' .. table.concat({...}, ' ') end
function RecUtil.OnCamera(...) got[#got + 1] = 'camera ' .. table.concat({...}, ' ') end
function RecUtil.OnClickWorld(...) got[#got + 1] = 'world ' .. table.concat({...}, ' ') end
function RecUtil.OnClickCity(...) got[#got + 1] = 'city ' .. table.concat({...}, ' ') end
function record()
	local rec = RecUtil.GetInstance()
	rec:Create('test.rec')
	local recording = rec:IsRec()
	rec:WriteOpData('Mod', 9, 2, 1.5)
	rec:WriteCamera(1, 2, 5)
	rec:FrameUpdate()
	rec:WriteClickWorld(7, 0.5, 1)
	rec:WriteClickCity('Barracks')
	rec:Close()
	return recording, rec:Create('test.rec', true), rec:IsRec()
end
function replay()
	local rec = RecUtil.GetInstance()
	rec:TryRead()
	local first = table.concat(got, ';')
	rec:FrameUpdate()
	rec:TryRead()
	rec:Close()
	return first, table.concat(got, ';'), rec.frame
end"))
		{
			// IsRec is true while writing; reopening with true as the second argument returns true
			// and leaves IsRec false, and the replay then reads from that file.
			Assert.Equal(new object[] { true, true, false }, game.Call("record"));
			// The first TryRead gives only what was written before the first FrameUpdate; after
			// FrameUpdate, the next TryRead adds frame 1's clicks, and frame ends at 1.
			Assert.Equal(new object[] { "op Mod 9 2 1.5;camera 1.0 2.0 5.0",
				"op Mod 9 2 1.5;camera 1.0 2.0 5.0;world 7 0.5 1.0;city Barracks", 1L }, game.Call("replay"));
		}
	}

	[Fact]
	public void SpriteGroupAlphaReachesEveryChildSprite()
	{
		var root = new GameObject("Group");
		var sprites = new SpriteRenderer[3];
		for (int i = 0; i < 3; i++)
		{
			sprites[i] = new GameObject("s" + i).AddComponent<SpriteRenderer>();
			sprites[i].color = new Color(1, 0, 0, 1);
			// The third sprite hangs under the first, so the alpha has to reach grandchildren, not
			// only direct children.
			sprites[i].transform.SetParent(i == 2 ? sprites[0].transform : root.transform);
		}
		SpriteGroup group = root.AddComponent<SpriteGroup>();
		group.alpha = 0.25f;
		// A single frame applies the group alpha: each sprite keeps its red color and takes an
		// alpha of 0.25.
		EngineLoop.RunFrame(0.1f);
		Assert.All(sprites, s => Assert.Equal(new Color(1, 0, 0, 0.25f), s.color));
		Object.Destroy(root);
	}

	[Fact]
	public void ImageScreenBlurKeepsOneBlurredScreenUntilRefresh()
	{
		var blur = new GameObject("Camera").AddComponent<ImageScreenBlur>();
		blur.gameObject.AddComponent<Camera>();
		// ScreenBlur is fetched rather than added, so ImageScreenBlur has to provide it itself.
		ScreenBlur screenBlur = blur.GetComponent<ScreenBlur>();
		screenBlur.BlurBoxShader = new Shader();
		// kept reads a non-public instance field by name through reflection.
		System.Func<object, string, object> kept = (o, name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		EngineLoop.RunFrame(0.1f);
		// After the first frame the blur holds a screen-sized RenderTexture, and ScreenBlur holds
		// a material built on BlurBoxShader.
		var image = (RenderTexture)kept(blur, "_Image");
		Assert.Equal(new[] { Screen.width, Screen.height }, new[] { image.width, image.height });
		Assert.Same(screenBlur.BlurBoxShader, ((Material)kept(screenBlur, "_Material")).shader);
		// A second frame reuses the same texture; only Refresh followed by a frame makes a new
		// one.
		EngineLoop.RunFrame(0.1f);
		Assert.Same(image, kept(blur, "_Image"));
		blur.Refresh();
		EngineLoop.RunFrame(0.1f);
		Assert.NotNull(kept(blur, "_Image"));
		Assert.NotSame(image, kept(blur, "_Image"));
		Object.Destroy(blur.gameObject);
	}

	[Fact]
	public void DownloadedImageIsShownCachedAndLaterReadFromTheCache()
	{
		// Binding port 0 on loopback gets a free port from the system, which is then released so
		// the HttpListener can take it.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string host = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		string url = host + "head.png", slow = host + "slow.png", other = host + "other.png";
		probe.Stop();
		int requests = 0;
		string otherCache = Utils.ImagePath() + Utils.md5(other);
		var slowAnswered = new ManualResetEventSlim();
		using (var server = new HttpListener())
		using (var game = new GameBoot("function show(d, url) d:SetAsyncImage(url) end"))
		{
			// Answers head.png with 4 by 3 pixels, other.png with 3 by 1, and slow.png with 2 by 2
			// only once other.png is cached.
			server.Prefixes.Add(host);
			server.Start();
			System.AsyncCallback serve = null;
			serve = r =>
			{
				HttpListenerContext c;
				try { c = server.EndGetContext(r); }
				catch (System.Exception) { return; } // the listener closed
				// The handler re-arms itself after the first and second requests, so it serves
				// three requests in all: head.png once, then slow.png and other.png.
				if (Interlocked.Increment(ref requests) < 3)
					server.BeginGetContext(serve, null);
				string path = c.Request.Url.AbsolutePath;
				if (path == "/slow.png")
					SpinWait.SpinUntil(() => File.Exists(otherCache), 5000);
				byte[] png = path == "/head.png" ? Png(4, 3) : path == "/other.png" ? Png(3, 1) : Png(2, 2);
				c.Response.OutputStream.Write(png, 0, png.Length);
				c.Response.Close();
				if (path == "/slow.png")
					slowAnswered.Set();
			};
			server.BeginGetContext(serve, null);
			// The cache file is named by the MD5 of the URL, under Utils.ImagePath().
			string cache = Utils.ImagePath() + Utils.md5(url);
			Image[] images = new Image[2];
			for (int i = 0; i < 2; i++)
			{
				var go = new GameObject("Head");
				images[i] = go.AddComponent<Image>();
				game.Call("show", go.AddComponent<UIAsyncImageDownload>(), url);
				// Waits at most 200 rounds of 10 ms plus one frame for the file to be cached and
				// the sprite to be set.
				for (int n = 0; n < 200 && (!File.Exists(cache) || images[i].sprite == null); n++)
				{
					Thread.Sleep(10);
					GameBoot.Frames(1);
				}
				Object.Destroy(go);
			}
			// Two views of head.png cost only one request, so the second view is read from the
			// cache.
			Assert.Equal(1, requests);
			// 4 by 3 pixels give a sprite of 0.04 by 0.03 units, which is 100 pixels per unit.
			Assert.All(images, im => Assert.Equal(new Vector3(0.04f, 0.03f, 0), im.sprite.bounds.size));
			// The cached file starts with FF D8, the JPEG start marker, so the image is stored as
			// a JPEG rather than the PNG that was received.
			Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(cache).Take(2));
			File.Delete(cache);

			// An image asked for while another still downloads replaces it: the first, answered
			// later, is neither shown nor cached under the second's name.
			var item = new GameObject("Item");
			Image shown = item.AddComponent<Image>();
			var download = item.AddComponent<UIAsyncImageDownload>();
			game.Call("show", download, slow);
			// Asking for other.png on the same component right after slow.png replaces the pending
			// request.
			game.Call("show", download, other);
			for (int n = 0; n < 300 && !(slowAnswered.IsSet && File.Exists(otherCache)); n++)
			{
				Thread.Sleep(10);
				GameBoot.Frames(1);
			}
			// Twenty more frames give the late slow.png answer a chance to show up, if it were
			// going to.
			for (int n = 0; n < 20; n++)
			{
				Thread.Sleep(10);
				GameBoot.Frames(1);
			}
			// The sprite shown is 3 by 1 pixels, which is other.png, not slow.png's 2 by 2.
			Assert.Equal(new Vector3(0.03f, 0.01f, 0), shown.sprite.bounds.size);
			using (SKBitmap cached = SKBitmap.Decode(File.ReadAllBytes(otherCache)))
				Assert.Equal(3, cached.Width);
			File.Delete(otherCache);
			Object.Destroy(item);
		}
	}

	/// <summary>
	/// Encodes a blank bitmap of the given size; only the width and height are checked.
	/// </summary>
	static byte[] Png(int width, int height)
	{
		using (var bitmap = new SKBitmap(width, height))
			return bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray();
	}
}
