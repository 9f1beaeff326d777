// Stand-in for the Unity engine's Transform: a parent, children and a local position, rotation
// and scale, with world values worked out through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform m_Parent;
		readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			if (m_Parent != null)
				m_Parent.m_Children.Remove(this);
			m_Parent = newParent;
			if (newParent != null)
				newParent.m_Children.Add(this);
			// Only world position and rotation are kept here. Unity also adjusts localScale to
			// keep the world scale when worldPositionStays is true.
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
			if (gameObject.activeInHierarchy != wasActive)
				EngineLoop.ActivationChanged(gameObject, !wasActive);
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}

		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers);
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		/// <summary>
		/// Finds a descendant by its path of names below this transform ("Panel/Button").
		/// </summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_Children)
				{
					if (c.gameObject.name == part)
					{
						next = c;
						break;
					}
				}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}
	}
}
