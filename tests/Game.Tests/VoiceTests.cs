/*
 * Runs the HTTP client and the voice manager against an in-process HttpListener and checks what is
 * sent and received, then drives an AudioSourceAgent through play, fade-out and its type's on/off
 * switch. LocalServer answers every request on a background task through a reply function given by
 * the caller. Until steps frames with 10 ms sleeps so that coroutines and downloads can finish
 * before the test asserts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
using Xunit;

// HTTP, the voice upload and playback against a local server, and the audio agents.
public class VoiceTests
{
	// A local HTTP server at url (by default a free port of 127.0.0.1) that answers each request with reply(request, body).
	sealed class LocalServer : IDisposable
	{
		readonly HttpListener _Listener = new HttpListener();
		public readonly string url;

		/// <summary>
		/// The accept loop starts in the constructor; once Dispose closes the listener, the awaited
		/// GetContextAsync throws and the loop ends.
		/// </summary>
		public LocalServer(Func<HttpListenerRequest, byte[], byte[]> reply, string url = null)
		{
			this.url = url ?? "http://127.0.0.1:" + FreePort();
			_Listener.Prefixes.Add(this.url + "/");
			_Listener.Start();
			Task.Run(async () =>
			{
				while (true)
				{
					HttpListenerContext c = await _Listener.GetContextAsync();
					var body = new MemoryStream();
					// The whole request body is read before reply is called, so reply gets it as a
					// single array.
					c.Request.InputStream.CopyTo(body);
					c.Response.OutputStream.Write(reply(c.Request, body.ToArray()));
					c.Response.Close();
				}
			});
		}

		public static int FreePort()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		public void Dispose() { _Listener.Close(); }
	}

	// Runs frames until done, giving the requests time to finish.
	static void Until(Func<bool> done)
	{
		// Gives up after 300 rounds, roughly three seconds plus frame time, without failing; the
		// caller's assertion then shows the result.
		for (int i = 0; i < 300 && !done(); i++)
		{
			GameBoot.Frames(1);
			Thread.Sleep(10);
		}
	}

	[Fact]
	public void HttpClientGetsAndPostsAndReportsARefusedPort()
	{
		using (var server = new LocalServer((request, body) => Encoding.UTF8.GetBytes(request.HttpMethod + " " + request.Url.PathAndQuery + " " + Encoding.UTF8.GetString(body))))
		using (new GameBoot(""))
		{
			string reply = null;
			var client = new HttpClient();
			// run starts a request coroutine on the game manager and waits until the done delegate
			// fills in reply.
			Func<IEnumerator, string> run = request =>
			{
				reply = null;
				fruit.gameManager.StartCoroutine(request);
				Until(() => reply != null);
				return reply;
			};
			HttpClient.ResponseDelegate done = (error, response) => reply = error + " " + response;
			var args = new Dictionary<string, string> { { "a", "1" }, { "b", "x y" } };
			// GET puts the args in the query, with spaces as %20, and sends an empty body; POST
			// sends them as a form body, with spaces as +. An error code of 0 means success.
			Assert.Equal("0 GET /get?a=1&b=x%20y ", run(client.Get(server.url + "/get", args, done)));
			Assert.Equal("0 POST /post a=1&b=x+y", run(client.Post(server.url + "/post", args, done)));
			// A free port with nothing listening gives error code 1, followed by a message that is
			// not empty.
			string refused = run(client.Get("http://127.0.0.1:" + LocalServer.FreePort(), null, done));
			Assert.StartsWith("1 ", refused);
			Assert.True(refused.Length > 2);
		}
	}

	[Fact]
	public void VoiceUploadSendsAZipWhoseOneEntryIsTheRecording()
	{
		byte[] upload = null;
		using (var server = new LocalServer((request, body) =>
		{
			if (request.Url.AbsolutePath == "/up.php") upload = body;
			return Encoding.UTF8.GetBytes("saved");
		}, Global.GetValue("VOICE_URL")))
		using (var game = new GameBoot(@"
fruit.voiceManager:Set('en', 'rec-test')
function UpLoad(name, ok, response) result = name .. ' ' .. tostring(ok) .. ' ' .. response end
function upload() fruit.voiceManager:UpLoad('rec.zip') end
function uploaded() return result end"))
		{
			byte[] recording = { 1, 2, 3, 250, 5 };
			// The recording is written straight to the voice manager's FullPath, which is the file
			// UpLoad zips.
			File.WriteAllBytes(fruit.voiceManager.FullPath, recording);
			game.Call("upload");
			Until(() => game.Call("uploaded")[0] != null);
			Assert.Equal("rec.zip true saved", game.Call("uploaded")[0]);
			string form = Encoding.Latin1.GetString(upload);
			Assert.Contains("name=file; filename=rec.zip", form);
			// Reading the body as Latin-1 maps each byte to one character, so the index of the zip
			// signature PK\3\4 is also its byte offset.
			int at = form.IndexOf("PK\u0003\u0004");
			using (var zip = new ZipInputStream(new MemoryStream(upload, at, upload.Length - at)))
			{
				// The zip has exactly one entry, named by Set's second argument, and it holds the
				// recording's bytes unchanged.
				Assert.Equal("rec-test", zip.GetNextEntry().Name);
				var data = new MemoryStream();
				zip.CopyTo(data);
				Assert.Equal(recording, data.ToArray());
				Assert.Null(zip.GetNextEntry());
			}
		}
	}

	[Fact]
	public void VoicePlayPlaysTheDownloadedPcmAndASecondPlayOfItStopsIt()
	{
		// Two 16-bit samples: half up, half down.
		var zipped = new MemoryStream();
		using (var zip = new ZipOutputStream(zipped))
		{
			zip.PutNextEntry(new ZipEntry("v"));
			zip.Write(new byte[] { 0, 0x40, 0, 0xC0 });
		}
		using (var server = new LocalServer((request, body) => zipped.ToArray()))
		using (var game = new GameBoot(@"
said = ''
function gameManagerPlayVoice(url) said = said .. 'play ' .. url .. ', ' end
function gameManagerStopVoice(url) said = said .. 'stop ' .. url end
function play(url) fruit.voiceManager:Play(url, 5) return said end"))
		{
			string url = server.url + "/v.zip";
			AudioSource source = fruit.gameManager.GetComponent<AudioSource>();
			game.Call("play", url);
			Until(() => source.isPlaying);
			var samples = new float[3];
			source.clip.GetData(samples, 0);
			// Read as little-endian, 0x4000 is 16384, half of 32768, which gives 0.5; 0xC000 is
			// -16384, which gives -0.5; the third slot stays 0.
			Assert.Equal(new[] { 0.5f, -0.5f, 0 }, samples);
			// Playing the same url again while it plays calls gameManagerStopVoice and stops the
			// source.
			Assert.Equal("play " + url + ", stop " + url, game.Call("play", url)[0]);
			Assert.False(source.isPlaying);
		}
	}

	[Fact]
	public void AudioSourceAgentPlaysFadesOutAndKeepsSilentWhileItsTypeIsOff()
	{
		using (var game = new GameBoot(@"
function play(agent) agent:Play() end
function stop(agent, fade) agent.fadeTime = fade agent:Stop() end
function switch(on) fruit.audioManager:Switch(1, on) return fruit.audioManager:IsOn(1) end"))
		{
			// The agent as its prefab holds it: a looping sound.
			var agent = new GameObject("sound").AddComponent<AudioSourceAgent>();
			agent.audioType = AudioManager.AudioType.Sound;
			agent.mode = AudioSourceAgent.PlayMode.Loop;
			agent.clip = AudioClip.Create("ding", 8, 1, 8000, false);
			agent.volume = 0.8f;
			AudioSource source = agent.AudioSource;
			game.Call("play", agent);
			// Play copies the agent's clip, loop mode and volume onto its AudioSource.
			Assert.True(source.isPlaying && source.loop && source.clip == agent.clip && source.volume == 0.8f);
			game.Call("stop", agent, 0.5);
			GameBoot.Frames(6);
			// With fadeTime 0.5, the volume falls over the frames while the sound keeps playing,
			// and after 10 more frames it has stopped.
			Assert.True(source.isPlaying && source.volume < 0.8f);
			GameBoot.Frames(10);
			Assert.False(source.isPlaying);

			game.Call("play", agent);
			// Switching the type off stops the playing agent, and while it is off, Play does
			// nothing; switching it back on lets Play start the sound again.
			Assert.Equal(false, game.Call("switch", false)[0]);
			GameBoot.Frames(16);
			Assert.False(source.isPlaying);
			game.Call("play", agent);
			Assert.False(source.isPlaying);
			Assert.Equal(true, game.Call("switch", true)[0]);
			game.Call("play", agent);
			Assert.True(source.isPlaying);
			UnityEngine.Object.Destroy(agent.gameObject);
		}
	}
}
