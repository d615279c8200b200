/*
 * Drives three views by hand. An album shows or hides thumbnails by their distance from a scroll
 * viewport. A paged help scroller snaps after each drag. A loading overlay sizes itself to the
 * screen, spins and slides open. Helpers build exact RectTransform trees, and Scene.RunFrame
 * advances the per-frame animations.
 */
using System.Linq;
using DigitalColoring;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    public class ViewTests
    {
        /// <summary>
        /// Passing false to SetParent keeps the given local size and position instead of preserving
        /// world placement.
        /// </summary>
        private static RectTransform Rect(string name, Transform parent, float width, float height, float x = 0, float y = 0)
        {
            RectTransform rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
            rect.SetParent(parent, false);
            rect.sizeDelta = new Vector2(width, height);
            rect.anchoredPosition = new Vector2(x, y);
            return rect;
        }

        /// <summary>
        /// The content has the same size as the viewport, so only content.anchoredPosition moves
        /// items relative to the view.
        /// </summary>
        private static VHScrollRect Scroll(bool horizontal, float width, float height)
        {
            VHScrollRect scroll = new GameObject("scroll", typeof(RectTransform)).AddComponent<VHScrollRect>();
            scroll.horizontal = horizontal;
            scroll.viewport = Rect("viewport", scroll.transform, width, height);
            scroll.content = Rect("content", scroll.viewport, width, height);
            return scroll;
        }

        [Fact]
        public void Album_ShowsThumbnailsNearTheViewport_HidesOthers_IgnoresDragsWhenHidden()
        {
            Scene.Clear();
            VHScrollRect main = Scroll(true, 1000, 400);
            VHScrollRect all = Scroll(false, 400, 1000);
            Album album = new Album(default(AlbumCategory), "animals", "animals_folder");
            album.SetPanel_Main_Scroll_AlbumChildren(main);
            album.SetPanel_All_Scroll_AlbumChildren(all);
            // Positions run along the scroll axis: x in the horizontal main list, and negative y
            // in the vertical all list, where items go downward.
            float[] offsets = { 0, 300, 3000, 5000 };
            for (int i = 0; i < offsets.Length; i++)
            {
                album.Dict_TextureItem.Add("cat" + i, new TextureItem(
                    Rect("main" + i, main.content, 100, 100, offsets[i], 0).gameObject,
                    Rect("all" + i, all.content, 100, 100, 0, -offsets[i]).gameObject));
            }
            bool[] Shown(VHScrollRect scroll) => Enumerable.Range(0, 4).Select(i => scroll.content.GetChild(i).gameObject.activeSelf).ToArray();

            // Before AlbumShow the drag event changes nothing.
            album.AlbumChildrenScrollDragEvent(SelectionPanelEnum.Main);
            Assert.Equal(new[] { true, true, true, true }, Shown(main));

            album.AlbumShow(SelectionPanelEnum.Main);
            album.AlbumChildrenScrollDragEvent(SelectionPanelEnum.Main);
            // With the content at the origin of a 1000-wide viewport, the items at 0 and 300 show,
            // while those at 3000 and 5000 hide.
            Assert.Equal(new[] { true, true, false, false }, Shown(main));
            // Scrolling 3000 left puts the third item at the viewport start. The first two are now
            // 2700 or more behind and the fourth is 2000 ahead, so those three hide.
            main.content.anchoredPosition = new Vector2(-3000, 0);
            album.AlbumChildrenScrollDragEvent(SelectionPanelEnum.Main);
            Assert.Equal(new[] { false, false, true, false }, Shown(main));

            album.AlbumHide(SelectionPanelEnum.Main);
            Assert.Equal(new[] { false, false, false, false }, Shown(main));
            // Once the album is hidden, drag events are ignored.
            album.AlbumChildrenScrollDragEvent(SelectionPanelEnum.Main);
            Assert.Equal(new[] { false, false, false, false }, Shown(main));

            album.AlbumShow(SelectionPanelEnum.All);
            album.AlbumChildrenScrollDragEvent(SelectionPanelEnum.All);
            Assert.Equal(new[] { true, true, false, false }, Shown(all));
            // Showing the all list leaves the main list hidden.
            Assert.Equal(new[] { false, false, false, false }, Shown(main));
        }

        [Fact]
        public void HelpScroll_TurnsOnePageForAFifthOfAStep_AndEasesToIt()
        {
            Scene.Clear();
            HelpScroll help = new GameObject("help", typeof(RectTransform)).AddComponent<HelpScroll>();
            help.content = Rect("content", help.transform, 500, 100);
            // Five 100-wide pages give four steps, so page n sits at n * 0.25 and a fifth of a
            // step is 0.05.
            for (int i = 0; i < 5; i++)
            {
                Rect("page" + i, help.content, 100, 100);
            }
            // One swipe moves the position between begin and end drag, then runs 60 frames so the
            // easing reaches its target.
            void Drag(float offset)
            {
                help.OnBeginDrag(new PointerEventData());
                help.horizontalNormalizedPosition += offset;
                help.OnEndDrag(new PointerEventData());
                for (int i = 0; i < 60; i++)
                {
                    Scene.RunFrame();
                }
            }

            help.Show();
            // A drag of 0.06 is more than 0.05, so the scroller turns to page 1 and settles
            // exactly at 0.25.
            Drag(0.06f);
            Assert.Equal(1, help.CurrentPage);
            Assert.Equal(0.25f, help.horizontalNormalizedPosition);
            // A drag of 0.04 is under the threshold, so the scroller stays on page 1 and eases
            // back.
            Drag(0.04f);
            Assert.Equal(1, help.CurrentPage);
            Assert.Equal(0.25f, help.horizontalNormalizedPosition);

            help.Show();
            Drag(-0.1f);
            Assert.Equal(0, help.CurrentPage);
            Assert.Equal(0f, help.horizontalNormalizedPosition);
        }

        [Fact]
        public void LoadingItem_StretchesOnTallScreens_SpinsWhileShown_SlidesAwayOnHide()
        {
            Scene.Clear();
            Screen.width = 1080;
            Screen.height = 2400;
            Transform loading = new GameObject("loading", typeof(RectTransform)).transform;
            Rect("img_LoadingBg", loading, 1080, 2400);
            RectTransform top = Rect("img_LoadingTop", loading, 1080, 960, 0, 480);
            RectTransform bottom = Rect("img_LoadingBottom", loading, 1080, 960, 0, -480);
            Transform spinner = Rect("img_Loading", loading, 100, 100);
            Rect("img_LoadingText", loading, 300, 50);
            // On the 2400-high screen each 960-high half grows to 1200. The later Screen.height
            // change does not resize them, so the sizing runs when the component is added.
            LoadingItem item = loading.gameObject.AddComponent<LoadingItem>();
            Screen.height = 1920;
            Assert.Equal(1200, top.sizeDelta.y);
            Assert.Equal(1200, bottom.sizeDelta.y);

            item.ShowLoading();
            Assert.True(loading.gameObject.activeSelf);
            float angle = spinner.localEulerAngles.z;
            Scene.RunFrame();
            // Each frame while shown lowers the spinner's z angle.
            Assert.True(spinner.localEulerAngles.z < angle);

            item.HideLoading();
            angle = spinner.localEulerAngles.z;
            // After six frames the hide is finished: the spinner has stopped, the halves sit at y
            // = 1200 and -1200, and the overlay is inactive.
            for (int i = 0; i < 6; i++)
            {
                Scene.RunFrame();
            }
            Assert.Equal(angle, spinner.localEulerAngles.z);
            Assert.Equal(new Vector2(0, 1200), top.anchoredPosition);
            Assert.Equal(new Vector2(0, -1200), bottom.anchoredPosition);
            Assert.False(loading.gameObject.activeSelf);
        }
    }
}
