// Stand-in for UnityEngine.RectTransform: the UI rectangle (anchors, pivot, size delta) of a
// Transform. rect is computed from these and the parent's rect; anchoredPosition is the pivot's
// offset from the anchors and is kept in the Transform's localPosition.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		// A new UI element in Unity: centred anchors and pivot, 100 x 100.
		Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
		Vector2 m_SizeDelta = new Vector2(100f, 100f);

		RectTransform() { }

		/// <summary>The parent's rect; a root canvas covers the screen; under a plain Transform it is empty.</summary>
		Rect parentRect
		{
			get
			{
				RectTransform parentRect = parent as RectTransform;
				if (parentRect != null)
					return parentRect.rect;
				return new Rect(0f, 0f, 0f, 0f);
			}
		}

		Vector2 size
		{
			get
			{
				if (!(parent is RectTransform) && GetComponent<Canvas>() != null)
					return new Vector2(Screen.width, Screen.height);
				return m_SizeDelta + Vector2.Scale(parentRect.size, m_AnchorMax - m_AnchorMin);
			}
		}

		/// <summary>In local space: the pivot is at the origin.</summary>
		public Rect rect
		{
			get
			{
				Vector2 s = size;
				return new Rect(-Vector2.Scale(m_Pivot, s), s);
			}
		}

		/// <summary>Where the anchors put the pivot when anchoredPosition is zero, in the parent's local space.</summary>
		Vector2 anchorReference
		{
			get
			{
				Rect pr = parentRect;
				Vector2 anchor = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
				return pr.position + Vector2.Scale(pr.size, anchor);
			}
		}

		public Vector2 anchoredPosition
		{
			get { return (Vector2)localPosition - anchorReference; }
			set
			{
				Vector2 p = anchorReference + value;
				localPosition = new Vector3(p.x, p.y, localPosition.z);
			}
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { Change(() => m_SizeDelta = value); }
		}

		public Vector2 anchorMin
		{
			get { return m_AnchorMin; }
			set { Change(() => m_AnchorMin = value); }
		}

		public Vector2 anchorMax
		{
			get { return m_AnchorMax; }
			set { Change(() => m_AnchorMax = value); }
		}

		public Vector2 pivot
		{
			get { return m_Pivot; }
			set { Change(() => m_Pivot = value); }
		}

		/// <summary>The upper right corner relative to the upper right anchor.</summary>
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			int i = (int)axis;
			Vector2 delta = m_SizeDelta;
			delta[i] = size - parentRect.size[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
			sizeDelta = delta;
		}

		/// <summary>Changes the rectangle keeping the anchored positions of this one and of the ones inside it, as Unity's layout does.</summary>
		void Change(System.Action change)
		{
			List<RectTransform> kept = new List<RectTransform>();
			List<Vector2> positions = new List<Vector2>();
			Collect(this, kept, positions);
			change();
			for (int i = 0; i < kept.Count; i++)
				kept[i].anchoredPosition = positions[i];
		}

		static void Collect(RectTransform t, List<RectTransform> kept, List<Vector2> positions)
		{
			kept.Add(t);
			positions.Add(t.anchoredPosition);
			foreach (Transform child in t.children)
			{
				RectTransform rt = child as RectTransform;
				if (rt != null)
					Collect(rt, kept, positions);
			}
		}
	}
}
