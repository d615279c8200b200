/*
 * Turns a horizontal ScrollRect into a pager whose pages are the content's children. A drag
 * records where it started, and on release decides whether to move one page forward, one page
 * back, or stay. LateUpdate then eases the scroll position toward that page each frame until it
 * snaps into place. Show returns to the first page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DigitalColoring
{
    /// <summary>
    /// 帮助ScrollRect
    /// </summary>
    public class HelpScroll : ScrollRect
    {
        /// <summary>
        /// 当前帮助页
        /// </summary>
        public int CurrentPage { get; private set; }

        private bool isSlide;
        private float lastHorizontalNormalizedPosition;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Show()
        {
            CurrentPage = 0;
            horizontalNormalizedPosition = 0;
        }

        /// <summary>
        /// Clearing isSlide hands control back to the user, so the easing in LateUpdate stops
        /// during the drag.
        /// </summary>
        public override void OnBeginDrag(PointerEventData eventData)
        {
            base.OnBeginDrag(eventData);
            isSlide = false;
            lastHorizontalNormalizedPosition = horizontalNormalizedPosition;
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            base.OnEndDrag(eventData);
            float offset = horizontalNormalizedPosition - lastHorizontalNormalizedPosition;
            // A drag counts as a page turn once it covers a fifth of one page's span. With 5
            // children a page spans 1/4 = 0.25, so the threshold is 0.05. The page index is
            // clamped to 0..childCount-1.
            if (offset > 0 && Mathf.Abs(offset) >= (1f / (content.childCount - 1) / 5))
            {
                CurrentPage = Mathf.Min(CurrentPage + 1, content.childCount - 1);
            }
            else if (offset < 0 && Mathf.Abs(offset) >= (1f / (content.childCount - 1) / 5))
            {
                CurrentPage = Mathf.Max(CurrentPage - 1, 0);
            }
            isSlide = true;
        }

        protected override void LateUpdate()
        {
            base.LateUpdate();

            if (isSlide)
            {
                float targetHorizontalNormalizedPosition = CurrentPage * 1f / (content.childCount - 1);
                // Moves a tenth of the remaining distance each frame and snaps once within a tenth
                // of a page, which is 0.025 with 5 children.
                horizontalNormalizedPosition = Mathf.Lerp(horizontalNormalizedPosition, targetHorizontalNormalizedPosition, 0.1f);

                if (Mathf.Abs(horizontalNormalizedPosition - targetHorizontalNormalizedPosition) < 1f / (content.childCount - 1) / 10)
                {
                    horizontalNormalizedPosition = targetHorizontalNormalizedPosition;
                    isSlide = false;
                }
            }
        }
    }
}
