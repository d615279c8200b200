using UnityEngine;

namespace DigitalColoring
{
    [CreateAssetMenu(fileName = "BtnImagesAsset", menuName ="ScriptableObjects/BtnImagesAsset")]
    public class BtnImagesAsset : ScriptableObject
    {
        /// <summary>
        /// 按钮名字
        /// </summary>
        public string btnName;

        /// <summary>
        /// 开图片
        /// </summary>
        public Sprite sprite_on;

        /// <summary>
        /// 关图片
        /// </summary>
        public Sprite sprite_off;
    }
}
