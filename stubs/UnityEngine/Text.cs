// Stand-in for the Unity engine's text layout (TextGenerator and its records) and the IMGUI GUIUtility.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public struct UICharInfo
	{
		public Vector2 cursorPos;
		public float charWidth;
	}

	public struct UILineInfo
	{
		public int startCharIdx;
	}

	public struct UIVertex { }

	public struct TextGenerationSettings
	{
		public int fontSize;
		public float lineSpacing;
		public Vector2 generationExtents;
	}

	// Every character is fontSize/2 wide, but rich-text tags, which keep their entries, take no width; lines
	// are fontSize*lineSpacing high and wrap at the extents' width or after a newline. cursorPos.y goes
	// down by one line height per line.
	public class TextGenerator
	{
		readonly List<UICharInfo> _Characters = new List<UICharInfo>();
		readonly List<UILineInfo> _Lines = new List<UILineInfo>();
		float _Height;
		int _FontSize;

		public TextGenerator() { }
		/// <summary>
		/// The capacity is ignored here, whereas Unity's constructor uses it to presize the
		/// generator's buffers.
		/// </summary>
		public TextGenerator(int initialCapacity) { }

		public IList<UICharInfo> characters { get { return _Characters; } }
		public IList<UILineInfo> lines { get { return _Lines; } }
		/// <summary>
		/// No vertices are ever produced here, whereas Unity's generator builds a quad of mesh
		/// vertices for each visible glyph.
		/// </summary>
		public IList<UIVertex> verts { get { return new UIVertex[0]; } }
		public int lineCount { get { return _Lines.Count; } }
		public Rect rectExtents { get { return new Rect(0, -_Height, 0, _Height); } }
		public int vertexCount { get { return 0; } }
		public int characterCount { get { return _Characters.Count; } }
		public int characterCountVisible { get { return _Characters.Count; } }
		/// <summary>
		/// Always the requested font size here, since best fit is not modelled; Unity's can be
		/// smaller when best fit shrinks the text to fit.
		/// </summary>
		public int fontSizeUsedForBestFit { get { return _FontSize; } }

		public bool Populate(string str, TextGenerationSettings settings)
		{
			Invalidate();
			_FontSize = settings.fontSize;
			float w = settings.fontSize * 0.5f, h = settings.fontSize * settings.lineSpacing;
			int perLine = settings.generationExtents.x >= w ? (int)(settings.generationExtents.x / w) : int.MaxValue, col = 0;
			_Lines.Add(new UILineInfo());
			var tag = new bool[str.Length];
			foreach (Match m in Regex.Matches(str, "</?(b|i|size|color)(=[^>]*)?>"))
				for (int i = m.Index; i < m.Index + m.Length; i++) tag[i] = true;
			for (int i = 0; i < str.Length; i++)
			{
				if (col == perLine && !tag[i])
				{
					_Lines.Add(new UILineInfo { startCharIdx = i });
					col = 0;
				}
				_Characters.Add(new UICharInfo { cursorPos = new Vector2(col * w, -(_Lines.Count - 1) * h), charWidth = tag[i] ? 0 : w });
				if (!tag[i]) col++;
				if (str[i] == '\n')
				{
					_Lines.Add(new UILineInfo { startCharIdx = i + 1 });
					col = 0;
				}
			}
			_Height = _Lines.Count * h;
			// Always succeeds here, whereas Unity's Populate returns false when generation fails.
			return true;
		}

		public void Invalidate()
		{
			_Characters.Clear();
			_Lines.Clear();
			_Height = 0;
		}

		public float GetPreferredWidth(string str, TextGenerationSettings settings)
		{
			settings.generationExtents = Vector2.zero;
			Populate(str, settings);
			float width = 0;
			foreach (UICharInfo c in _Characters) width = Math.Max(width, c.cursorPos.x + c.charWidth);
			return width;
		}

		public float GetPreferredHeight(string str, TextGenerationSettings settings)
		{
			Populate(str, settings);
			return _Height;
		}

		public void GetCharacters(List<UICharInfo> characters) { characters.Clear(); characters.AddRange(_Characters); }
		public void GetLines(List<UILineInfo> lines) { lines.Clear(); lines.AddRange(_Lines); }
		public void GetVertices(List<UIVertex> vertices) { vertices.Clear(); }
		public UIVertex[] GetVerticesArray() { return new UIVertex[0]; }
		public UICharInfo[] GetCharactersArray() { return _Characters.ToArray(); }
		public UILineInfo[] GetLinesArray() { return _Lines.ToArray(); }
	}

	public enum FocusType { Keyboard, Passive }

	public class GUIContent { }

	// No immediate-mode GUI is drawn: control ids count up, state objects are kept per id, points map one to one.
	public class GUIUtility
	{
		static int s_LastId;
		static readonly Dictionary<int, object> s_States = new Dictionary<int, object>();

		public static int hotControl { get; set; }
		public static int keyboardControl { get; set; }
		/// <summary>
		/// An in-memory string here, not the operating system clipboard that Unity reads and
		/// writes.
		/// </summary>
		public static string systemCopyBuffer { get; set; } = "";
		public static bool hasModalWindow { get { return false; } }

		/// <summary>
		/// Ids keep counting up across passes here, whereas Unity hands the same id to the same
		/// sequence of calls in each GUI event.
		/// </summary>
		public static int GetControlID(FocusType focus) { return ++s_LastId; }
		public static int GetControlID(int hint, FocusType focus) { return ++s_LastId; }
		public static int GetControlID(FocusType focus, Rect position) { return ++s_LastId; }
		public static int GetControlID(GUIContent contents, FocusType focus) { return ++s_LastId; }
		public static int GetControlID(GUIContent contents, FocusType focus, Rect position) { return ++s_LastId; }
		public static int GetControlID(int hint, FocusType focus, Rect position) { return ++s_LastId; }

		public static object GetStateObject(Type t, int controlID)
		{
			object o;
			if (!s_States.TryGetValue(controlID, out o) || o.GetType() != t) s_States[controlID] = o = Activator.CreateInstance(t);
			return o;
		}

		public static object QueryStateObject(Type t, int controlID)
		{
			object o;
			return s_States.TryGetValue(controlID, out o) && o.GetType() == t ? o : null;
		}

		/// <summary>
		/// Does nothing here, whereas Unity's ExitGUI throws an exception that aborts the current
		/// GUI pass.
		/// </summary>
		public static void ExitGUI() { }
		public static Vector2 GUIToScreenPoint(Vector2 guiPoint) { return guiPoint; }
		public static Vector2 ScreenToGUIPoint(Vector2 screenPoint) { return screenPoint; }
		public static Rect ScreenToGUIRect(Rect screenRect) { return screenRect; }
		/// <summary>
		/// Both pivot helpers are no-ops here, whereas Unity's change GUI.matrix.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { }
	}
}
