/*
 * Pairs the two copies of one album thumbnail, one on the main selection panel and one on the all
 * panel. The constructor snapshots each copy's parent, local position and rect bounds into
 * read-only values, so later moves of the objects are not reflected in them. TextureItemShow and
 * TextureItemHide switch the active state of just one copy, picked by SelectionPanelEnum.
 */
using UnityEngine;

namespace DigitalColoring
{
    /// <summary>
    /// 纹理图缩略图类
    /// </summary>
    public class TextureItem
    {
        /// <summary>
        /// 主面板缩略图
        /// </summary>
        private readonly GameObject main_TextureItem;

        /// <summary>
        /// 全部面板缩略图
        /// </summary>
        private readonly GameObject all_TextureItem;

        /// <summary>
        /// 主面板缩略图父物体
        /// </summary>
        public readonly Transform main_Parent;

        /// <summary>
        /// 全部面板缩略图父物体
        /// </summary>
        public readonly Transform all_Parent;

        /// <summary>
        /// 主面板缩略图范围
        /// </summary>
        public readonly float main_rectXMin, main_rectXMax, main_rectYMin, main_rectYMax;

        /// <summary>
        /// 全部面板缩略图范围
        /// </summary>
        public readonly float all_rectXMin, all_rectXMax, all_rectYMin, all_rectYMax;

        /// <summary>
        /// Both objects must be non-null and carry a RectTransform; otherwise the as cast gives
        /// null and reading rect throws a NullReferenceException.
        /// </summary>
        public TextureItem(GameObject main_TextureItem, GameObject all_TextureItem)
        {
            this.main_TextureItem = main_TextureItem;
            this.all_TextureItem = all_TextureItem;

            main_Parent = main_TextureItem.transform.parent;
            Main_LocalPosition = main_TextureItem.transform.localPosition;
            // The rect is in the object's own local space around its pivot: a 200 by 300 item with
            // a centred pivot gives xMin -100, xMax 100, yMin -150, yMax 150.
            Rect main_Rect = (main_TextureItem.transform as RectTransform).rect;
            main_rectXMin = main_Rect.xMin;
            main_rectXMax = main_Rect.xMax;
            main_rectYMin = main_Rect.yMin;
            main_rectYMax = main_Rect.yMax;

            all_Parent = all_TextureItem.transform.parent;
            All_LocalPosition = all_TextureItem.transform.localPosition;
            Rect all_Rect = (all_TextureItem.transform as RectTransform).rect;
            all_rectXMin = all_Rect.xMin;
            all_rectXMax = all_Rect.xMax;
            all_rectYMin = all_Rect.yMin;
            all_rectYMax = all_Rect.yMax;
        }

        /// <summary>
        /// 主面板缩略图本地坐标
        /// </summary>
        public Vector3 Main_LocalPosition { get; private set; }

        /// <summary>
        /// 全部面板缩略图本地坐标
        /// </summary>
        public Vector3 All_LocalPosition { get; private set; }

        /// <summary>
        /// 缩略图显示
        /// </summary>
        public void TextureItemShow(SelectionPanelEnum panelEnum)
        {
            // Any value other than Main, here All, selects the all-panel copy; the other copy
            // keeps its state.
            if (panelEnum == SelectionPanelEnum.Main)
            {
                main_TextureItem.SetActive(true);
            }
            else
            {
                all_TextureItem.SetActive(true);
            }
        }

        /// <summary>
        /// 缩略图隐藏
        /// </summary>
        public void TextureItemHide(SelectionPanelEnum panelEnum)
        {
            if (panelEnum == SelectionPanelEnum.Main)
            {
                main_TextureItem.SetActive(false);
            }
            else
            {
                all_TextureItem.SetActive(false);
            }
        }
    }
}
