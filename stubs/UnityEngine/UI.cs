// Stand-in for the Unity engine's UI components (UnityEngine.UI) and events (UnityEngine.Events); nothing is drawn.
using System;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase { }

	public class UnityEvent : UnityEventBase
	{
		UnityAction _Calls;
		public void AddListener(UnityAction call) { _Calls += call; }
		public void Invoke() { if (_Calls != null) _Calls(); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : EventSystems.UIBehaviour
	{
		Color _Color = Color.white;
		public virtual Color color { get { return _Color; } set { _Color = value; } }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1;
	}

	// Lays text out with a fixed character width (see TextGenerator); no font is rendered.
	public class Text : MaskableGraphic
	{
		string _Text = "";
		[NonSerialized] TextGenerator _Generator;
		[NonSerialized] string _Laid;
		public virtual string text { get { return _Text; } set { _Text = value ?? ""; } }
		public int fontSize { get; set; } = 14;
		public float lineSpacing { get; set; } = 1;
		/// <summary>
		/// Always 1 in this stub; Unity's Text derives it from the canvas scale factor and the
		/// font.
		/// </summary>
		public float pixelsPerUnit { get { return 1; } }
		public virtual float preferredHeight { get { return cachedTextGenerator.GetPreferredHeight(_Text, Settings()); } }

		public TextGenerator cachedTextGenerator
		{
			get
			{
				string key = _Text + "\0" + rectTransform.rect.width;
				if (_Generator == null) _Generator = new TextGenerator();
				// This stub refills the generator in the getter when the text or rect width
				// changes; in Unity it is filled by the graphic's mesh rebuild.
				if (_Laid != key) _Generator.Populate(_Text, Settings());
				_Laid = key;
				return _Generator;
			}
		}

		TextGenerationSettings Settings()
		{
			return new TextGenerationSettings { fontSize = fontSize, lineSpacing = lineSpacing, generationExtents = rectTransform.sizeDelta };
		}
	}

	public class Selectable : EventSystems.UIBehaviour { }

	[RequireComponent(typeof(RectTransform))]
	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		[field: NonSerialized] public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
	}
}
