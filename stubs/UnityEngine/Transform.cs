// Stand-in for Unity (the engine is not rebuilt): Transform and RectTransform, positions only.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		public Vector3 localPosition;

		private readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public void SetParent(Transform parent, bool worldPositionStays) {
			Vector3 position = WorldPosition();
			if (this.parent != null) {
				this.parent.children.Remove(this);
			}
			this.parent = parent;
			if (parent != null) {
				parent.children.Add(this);
			}
			if (worldPositionStays) {
				Vector3 parentPosition = parent == null ? new Vector3() : parent.WorldPosition();
				localPosition = new Vector3(position.x - parentPosition.x, position.y - parentPosition.y, position.z - parentPosition.z);
			}
		}

		/// <summary>
		/// The world position here is only the sum of the local positions up the parent chain, with
		/// no parent rotation or scale, which Unity does apply.
		/// </summary>
		private Vector3 WorldPosition() {
			Vector3 parentPosition = parent == null ? new Vector3() : parent.WorldPosition();
			return new Vector3(parentPosition.x + localPosition.x, parentPosition.y + localPosition.y, parentPosition.z + localPosition.z);
		}
	}

	/// <summary>
	/// The anchored position is the local position here: anchors sit at the parent's pivot.
	/// </summary>
	public class RectTransform : Transform {
		public enum Axis {
			Horizontal,
			Vertical
		}

		public Vector2 sizeDelta;

		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size) {
			if (axis == Axis.Horizontal) {
				sizeDelta.x = size;
			} else {
				sizeDelta.y = size;
			}
		}
	}
}
