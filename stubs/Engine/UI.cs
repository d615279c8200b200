// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): the scroll
// rect's values and drag hooks, no layout or input. It is not Unity.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public float horizontalNormalizedPosition { get; set; }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }

        protected virtual void LateUpdate()
        {
        }
    }
}
