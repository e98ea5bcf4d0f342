// Stand-in for Unity's UI package (UnityEngine.UI), CanvasGroup, Canvas and the UI mesh types (Unity is not available here).
// Nothing is drawn: the components keep the values the scripts set, and clicks reach Button and Toggle.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }
}

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    // A blank sprite is as large as a RectTransform starts.
    public class Sprite : Object
    {
        public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
    }
}

namespace UnityEngine.U2D
{
    // A placeholder atlas: every name gives a blank sprite of that name.
    public class SpriteAtlas : Object
    {
        readonly Dictionary<string, Sprite> m_Sprites = new Dictionary<string, Sprite>();
        public Sprite GetSprite(string name)
        {
            if (!m_Sprites.TryGetValue(name, out Sprite s)) m_Sprites[name] = s = new Sprite { name = name };
            return s;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        float m_FillAmount = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        public void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        // Off when this or a CanvasGroup above it is not interactable.
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            foreach (CanvasGroup g in GetComponentsInParent<CanvasGroup>())
                if (!g.interactable) return false;
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool m_IsOn;

        // Of the toggles under the group's object in this group, turning one on turns the others off.
        public ToggleGroup group { get; set; }

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && group != null)
                    foreach (Toggle t in group.GetComponentsInChildren<Toggle>(true))
                        if (t != this && t.group == group) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }

        // A toggle that is on in a group stays on when clicked.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable() && !(isOn && group != null)) isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour { }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
    }

    public class GraphicRaycaster : UIBehaviour { }

    public class HorizontalLayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
        public TextAnchor childAlignment { get; set; }
    }

    public static class LayoutRebuilder
    {
        // No layout engine runs here: sizes are what the view and the scripts set.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    // A mesh as a list of triangles, three vertices each.
    public class VertexHelper
    {
        readonly List<UIVertex> m_Stream = new List<UIVertex>();
        public void Clear() => m_Stream.Clear();
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(m_Stream);
        }
        public void AddUIVertexTriangleStream(List<UIVertex> verts) => m_Stream.AddRange(verts);
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
