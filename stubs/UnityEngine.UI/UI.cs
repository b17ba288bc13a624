// Stand-in for Unity's UI package (UnityEngine.UI): graphics, text, buttons, sliders and mesh effects.
// Nothing is drawn; each keeps the values the scripts set and read.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        /// <summary>The rectangle takes the sprite's own size.</summary>
        public void SetNativeSize()
        {
            if (sprite != null)
            {
                rectTransform.sizeDelta = sprite.size;
            }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [NonSerialized] ButtonClickedEvent clicked;

        public ButtonClickedEvent onClick { get { return clicked ?? (clicked = new ButtonClickedEvent()); } }
    }

    public class Slider : MonoBehaviour
    {
        float current;

        /// <summary>Kept within 0 to 1.</summary>
        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp01(value); }
        }
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public bool IsActive()
        {
            return isActiveAndEnabled;
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }

    /// <summary>A mesh as vertices and a triangle index list.</summary>
    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount { get { return vertices.Count; } }

        public int currentIndexCount { get { return indices.Count; } }

        /// <summary>A glyph's four corners, drawn as the triangles 0,1,2 and 2,3,0.</summary>
        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = vertices.Count;
            vertices.AddRange(verts);
            indices.AddRange(new[] { start, start + 1, start + 2, start + 2, start + 3, start });
        }

        /// <summary>One vertex for each index, in triangle order.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int index in indices)
            {
                stream.Add(vertices[index]);
            }
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            vertices[i] = vertex;
        }
    }
}
