// Stand-in for the Unity engine's Input and Screen: no device, so the pointer is what the host or a test sets with Input.SetPointer (not engine API), on a 1280x720 screen.
namespace UnityEngine
{
	public static class Input
	{
		static bool s_Down;
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButton(int button) { return button == 0 && s_Down; }
		public static void SetPointer(Vector3 position, bool down) { mousePosition = position; s_Down = down; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}
}
