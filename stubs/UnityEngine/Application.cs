// Stand-in for the Unity engine's Application and SystemInfo on a desktop player, and its Android Java bridge, which has no Java VM here.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer in this stub, whatever the host, unlike Unity, which reports the
		/// platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		static readonly string s_PersistentDataPath = Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName;
		public static string persistentDataPath { get { return s_PersistentDataPath; } }
	}

	public static class SystemInfo
	{
		// Stable for this machine and user.
		public static string deviceUniqueIdentifier { get { return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant(); } }
	}

	public class AndroidJavaObject : IDisposable
	{
		internal AndroidJavaObject() { throw new InvalidOperationException("No Java VM on this platform"); }
		public void Dispose() { }
		public void Call(string methodName, params object[] args) { }
		public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }
		public void CallStatic(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
