// Stand-in for Unity's UI (UnityEngine.UI), RectTransform and the EventSystems base class: an overlay
// canvas whose RectTransform positions are screen pixels. Nothing is drawn; the host reads texts,
// colours and fills, and Host.DrawQuad runs a graphic's quad through its BaseVertexEffects.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
		internal Rect ScreenRect() { Rect r = rect; Vector3 p = position, s = lossyScale; return new Rect(p.x + r.x * s.x, p.y + r.y * s.y, r.width * s.x, r.height * s.y); }
	}
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}
	public class Canvas : Behaviour { }
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => isActiveAndEnabled;
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform => (RectTransform)transform;
	}
	public class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic
	{
		public string text = "";
	}
	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Filled }
		/// Set by the scene: a Filled image draws fillAmount of itself, as a bar.
		public Type type;
		public float fillAmount = 1;
	}
	public class RawImage : MaskableGraphic
	{
		public Texture texture;
	}
	public class ScrollRect : UIBehaviour { }
	public abstract class BaseVertexEffect : UIBehaviour
	{
		public abstract void ModifyVertices(List<UIVertex> verts);
	}
}

namespace UnityEngine.SocialPlatforms
{
	// The game's scripts import this namespace and use nothing of it; one type keeps the namespace.
	public interface ILocalUser { }
}
