/*
 * Holds one album's category, name and folder name together with its texture names and thumbnail
 * items, and decides which of those items are visible in two scroll views: the main panel and the
 * all panel. Each panel has its own scroll container, set through the two setters, and its own
 * shown flag. AlbumShow only raises the flag. AlbumHide lowers it and hides every item for that
 * panel. While the flag is up, AlbumChildrenScrollDragEvent re-checks each item against that
 * panel's viewport and shows or hides it. A panel's scroll container must be set before its drag
 * handler runs, because the handler reads that container's viewport and scroll direction.
 */
using System.Collections.Generic;
using UnityEngine;
using Unity.VectorGraphics;

namespace DigitalColoring
{
    /// <summary>
    /// 图集类
    /// </summary>
    public class Album
    {
        /// <summary>
        /// 图片类型
        /// </summary>
        public readonly AlbumCategory albumCategory;

        /// <summary>
        /// 图片名字
        /// </summary>
        public readonly string albumName;

        /// <summary>
        /// 图片文件夹名字
        /// </summary>
        public readonly string albumFolderName;

        /// <summary>
        /// 主面板相册是否显示
        /// </summary>
        private bool isAlubmShow_Main = false;

        /// <summary>
        /// 全部面板相册是否显示
        /// </summary>
        private bool isAlubmShow_All = false;

        /// <summary>
        /// Both collections start empty and nothing in this class adds to them. The two scroll
        /// containers stay null until their setters are called.
        /// </summary>
        public Album(AlbumCategory albumCategory, string albumName, string albumFolderName)
        {
            this.albumCategory = albumCategory;
            this.albumName = albumName;
            this.albumFolderName = albumFolderName;

            List_TextureInfoName = new List<string>();
            Dict_TextureItem = new Dictionary<string, TextureItem>();
        }

        /// <summary>
        /// 主面板相册容器
        /// </summary>
        public VHScrollRect Main_Scroll_AlbumChildren { get; private set; }

        /// <summary>
        /// 全部面板相册容器
        /// </summary>
        public VHScrollRect All_Scroll_AlbumChildren { get; private set; }

        /// <summary>
        /// 纹理图名列表
        /// </summary>
        public List<string> List_TextureInfoName { get; private set; }

        /// <summary>
        /// 纹理图缩略图字典
        /// </summary>
        public Dictionary<string, TextureItem> Dict_TextureItem { get; private set; }

        /// <summary>
        /// 设置图集子容器
        /// </summary>
        /// <param name="scroll_Children"></param>
        public void SetPanel_Main_Scroll_AlbumChildren(VHScrollRect scroll_Children)
        {
            Main_Scroll_AlbumChildren = scroll_Children;
        }

        /// <summary>
        /// 设置图集子容器
        /// </summary>
        /// <param name="scroll_Children"></param>
        public void SetPanel_All_Scroll_AlbumChildren(VHScrollRect scroll_Children)
        {
            All_Scroll_AlbumChildren = scroll_Children;
        }

        /// <summary>
        /// 图集显示
        /// </summary>
        public void AlbumShow(SelectionPanelEnum panelEnum)
        {
            // Raising the flag shows no items by itself; items only become visible on the next
            // drag check for this panel.
            if (panelEnum == SelectionPanelEnum.Main && !isAlubmShow_Main)
            {
                isAlubmShow_Main = true;
            }
            if (panelEnum == SelectionPanelEnum.All && !isAlubmShow_All)
            {
                isAlubmShow_All = true;
            }
        }

        /// <summary>
        /// 图集隐藏
        /// </summary>
        public void AlbumHide(SelectionPanelEnum panelEnum)
        {
            if (panelEnum == SelectionPanelEnum.Main && isAlubmShow_Main)
            {
                // Every thumbnail is told to hide for this panel, whatever its current state,
                // before the flag is lowered.
                foreach (TextureItem item in Dict_TextureItem.Values)
                {
                    item.TextureItemHide(panelEnum);
                }
                isAlubmShow_Main = false;
            }
            if (panelEnum == SelectionPanelEnum.All && isAlubmShow_All)
            {
                foreach (TextureItem item in Dict_TextureItem.Values)
                {
                    item.TextureItemHide(panelEnum);
                }
                isAlubmShow_All = false;
            }
        }

        /// <summary>
        /// 图集相册的容器拖拽方法
        /// </summary>
        public void AlbumChildrenScrollDragEvent(SelectionPanelEnum panelEnum)
        {
            // Skips all work for a panel that is not flagged as shown, so dragging a hidden panel
            // never toggles its items.
            if (panelEnum == SelectionPanelEnum.Main && !isAlubmShow_Main)
            {
                return;
            }

            if (panelEnum == SelectionPanelEnum.All && !isAlubmShow_All)
            {
                return;
            }

            foreach (TextureItem item in Dict_TextureItem.Values)
            {
                RectTransform useViewport = new RectTransform();

                Vector3 useLocalPosition = Vector3.zero;

                bool useHorizontal = false;

                Vector2 localPos = Vector2.zero;

                float scrollXMin = 0;
                float scrollXMax = 0;
                float scrollYMin = 0;
                float scrollYMax = 0;

                switch (panelEnum)
                {
                    case SelectionPanelEnum.Main:
                        useViewport = Main_Scroll_AlbumChildren.viewport;

                        // The item's stored local position is turned into world space through its
                        // parent for this panel. It is then passed below as the screen point, with
                        // a null camera.
                        useLocalPosition = item.main_Parent.TransformPoint(item.Main_LocalPosition);

                        useHorizontal = Main_Scroll_AlbumChildren.horizontal;

                        scrollXMin = item.main_rectXMin;
                        scrollXMax = item.main_rectXMax;
                        scrollYMin = item.main_rectYMin;
                        scrollYMax = item.main_rectYMax;
                        break;
                    case SelectionPanelEnum.All:
                        useViewport = All_Scroll_AlbumChildren.viewport;

                        useLocalPosition = item.all_Parent.TransformPoint(item.All_LocalPosition);

                        useHorizontal = All_Scroll_AlbumChildren.horizontal;

                        scrollXMin = item.all_rectXMin;
                        scrollXMax = item.all_rectXMax;
                        scrollYMin = item.all_rectYMin;
                        scrollYMax = item.all_rectYMax;
                        break;
                    default:
                        break;
                }

                // Converts that point into the viewport's local space; the result feeds the
                // containment tests that follow.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(useViewport, useLocalPosition, null, out localPos);

                // Only the scroll axis is tested, and the other coordinate is fixed at 0. Each
                // test point is the average of the item's local coordinate and one of its stored
                // bounds. For example, localPos.x 100 with bounds -50 and 50 gives test points 25
                // and 75. If either point falls inside the viewport rect the item is shown;
                // otherwise it is hidden.
                if (useHorizontal)
                {
                    if (useViewport.rect.Contains(new Vector2((localPos.x + scrollXMin) / 2f, 0)) ||
                        useViewport.rect.Contains(new Vector2((localPos.x + scrollXMax) / 2f, 0)))
                    {
                        item.TextureItemShow(panelEnum);
                    }
                    else
                    {
                        item.TextureItemHide(panelEnum);
                    }
                }
                else
                {
                    // Vertical scrolling applies the same midpoint test on y, using the stored Y
                    // bounds.
                    if (useViewport.rect.Contains(new Vector2(0, (localPos.y + scrollYMin) / 2f)) ||
                        useViewport.rect.Contains(new Vector2(0, (localPos.y + scrollYMax) / 2f)))
                    {
                        item.TextureItemShow(panelEnum);
                    }
                    else
                    {
                        item.TextureItemHide(panelEnum);
                    }
                }
            }
        }
    }
}
