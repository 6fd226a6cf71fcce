// Stand-in for the Unity engine's Transform hierarchy and the UI's RectTransform.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		[System.NonSerialized] Transform _Parent;
		[System.NonSerialized] internal List<Transform> children = new List<Transform>();
		Vector3 _LocalPosition;
		Quaternion _LocalRotation = Quaternion.identity;
		Vector3 _LocalScale = Vector3.one;

		public Vector3 localPosition { get { return _LocalPosition; } set { _LocalPosition = value; } }
		public Quaternion localRotation { get { return _LocalRotation; } set { _LocalRotation = value; } }
		public Vector3 localEulerAngles { get { return _LocalRotation.eulerAngles; } set { _LocalRotation = Quaternion.Euler(value); } }
		public Vector3 localScale { get { return _LocalScale; } set { _LocalScale = value; } }
		public Transform parent { get { return _Parent; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }

		public Vector3 position
		{
			get { return _Parent == null ? _LocalPosition : _Parent.TransformPoint(_LocalPosition); }
			set { _LocalPosition = _Parent == null ? value : _Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _Parent == null ? _LocalRotation : _Parent.rotation * _LocalRotation; }
			set { _LocalRotation = _Parent == null ? value : Quaternion.Inverse(_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		internal Vector3 lossyScale { get { return _Parent == null ? _LocalScale : Vector3.Scale(_Parent.lossyScale, _LocalScale); } }

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = _LocalRotation * Vector3.Scale(_LocalScale, p) + _LocalPosition;
			return _Parent == null ? v : _Parent.TransformPoint(v);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = (_Parent == null ? p : _Parent.InverseTransformPoint(p)) - _LocalPosition;
			return Vector3.Divide(Quaternion.Inverse(_LocalRotation) * v, _LocalScale);
		}

		public Transform GetChild(int index) { return children[index]; }

		// A direct child by name, inactive ones included.
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }

		// Keeps the world position, rotation and scale.
		public void SetParent(Transform parent)
		{
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			Attach(parent);
			rotation = r;
			position = p;
			_LocalScale = parent == null ? s : Vector3.Divide(s, parent.lossyScale);
			gameObject.Refresh();
		}

		internal void Attach(Transform parent)
		{
			if (_Parent != null) _Parent.children.Remove(this);
			_Parent = parent;
			if (parent != null) parent.children.Add(this);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 1e-6f) rotation = Quaternion.LookRotation(d, new Vector3(0, 1, 0));
		}

		// Moves along the object's own axes.
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		// A UI object's transform is a RectTransform: this one takes its place, parent and children.
		internal RectTransform ToRect()
		{
			var r = this as RectTransform;
			if (r != null) return r;
			r = new RectTransform { gameObject = gameObject, _Parent = _Parent, children = children, _LocalPosition = _LocalPosition, _LocalRotation = _LocalRotation, _LocalScale = _LocalScale };
			if (_Parent != null) _Parent.children[_Parent.children.IndexOf(this)] = r;
			foreach (Transform c in children) c._Parent = r;
			gameObject.components[0] = r;
			return r;
		}
	}

	public class RectTransform : Transform
	{
		Vector2 _SizeDelta, _Pivot = new Vector2(0.5f, 0.5f);

		// Anchors are not modelled: the anchored position is the local position.
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Vector2 sizeDelta { get { return _SizeDelta; } set { _SizeDelta = value; } }
		public Vector2 pivot { get { return _Pivot; } set { _Pivot = value; } }
		/// <summary>
		/// The size is sizeDelta alone here, as if both anchors coincided, whereas Unity adds the
		/// parent rectangle's size scaled by the anchor spread.
		/// </summary>
		public Rect rect { get { return new Rect(-_Pivot.x * _SizeDelta.x, -_Pivot.y * _SizeDelta.y, _SizeDelta.x, _SizeDelta.y); } }
	}
}
