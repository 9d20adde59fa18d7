// Stand-in for Unity's UI (UnityEngine.UI), RectTransform and the EventSystems base class: an overlay
// canvas whose RectTransform positions are screen pixels. Nothing is drawn; the host reads texts,
// colours and fills, and Host.DrawQuad runs a graphic's quad through its BaseVertexEffects.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 pivot = new Vector2(0.5f, 0.5f), anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition { get => position; set => position = new Vector3(value.x, value.y, position.z); }
		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
		public Vector2 offsetMin, offsetMax;
		internal Rect ScreenRect() { Rect r = rect; Vector3 p = position, s = lossyScale; return new Rect(p.x + r.x * s.x, p.y + r.y * s.y, r.width * s.x, r.height * s.y); }
	}
	public struct UIVertex
	{
		public Vector3 position, normal;
		public Color32 color;
		public Vector2 uv0, uv1;
		public static UIVertex simpleVert => new UIVertex { color = Color.white };
	}
	public class Canvas : Behaviour { public int sortingOrder; }
	public class CanvasRenderer : Component { public float alpha = 1; public void SetAlpha(float a) => alpha = a; public float GetAlpha() => alpha; }
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => isActiveAndEnabled;
	}
	public class EventSystem : UIBehaviour { public static EventSystem current; }
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public Material material;
		public bool raycastTarget = true;
		public RectTransform rectTransform => (RectTransform)transform;
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
		public void SetAllDirty() { }
		public void SetVerticesDirty() { }
	}
	public class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
		public TextAnchor alignment;
		public bool resizeTextForBestFit, supportRichText = true;
	}
	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public Sprite sprite, overrideSprite;
		public Type type;
		public FillMethod fillMethod;
		public float fillAmount = 1;
		public bool fillClockwise = true, preserveAspect;
		public int fillOrigin;
	}
	public class RawImage : MaskableGraphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0, 0, 1, 1);
	}
	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
		public bool horizontal = true, vertical = true;
		public Vector2 normalizedPosition;
		public float horizontalNormalizedPosition, verticalNormalizedPosition;
	}
	public class CanvasScaler : UIBehaviour { }
	public abstract class BaseVertexEffect : UIBehaviour
	{
		protected Graphic graphic => GetComponent<Graphic>();
		public abstract void ModifyVertices(List<UIVertex> verts);
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser { string userName { get; } string id { get; } bool authenticated { get; } }
	public interface IScore { string leaderboardID { get; } long value { get; } }
}
