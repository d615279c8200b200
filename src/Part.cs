using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DigitalColoring
{
    /// <summary>
    /// 纹理图中的区域类
    /// </summary>
    public class Part
    {
        /// <summary>
        /// 区域id
        /// </summary>
        public int PartId { get; private set; }

        /// <summary>
        /// 区域中心圆半径
        /// </summary>
        public int MaxR { get; private set; }

        /// <summary>
        /// 区域中心点
        /// </summary>
        public Vec2 CenterPoint { get; private set; }

        /// <summary>
        /// 区域颜色Id
        /// </summary>
        public int ColorId { get; private set; }

        /// <summary>
        /// 区域颜色
        /// </summary>
        public Color32 PartColor { get; private set; }

        /// <summary>
        /// 区域起始填涂点
        /// </summary>
        public Vec2 PartStartPoint { get; private set; }

        /// <summary>
        /// 区域宽度
        /// </summary>
        public int PartWidth { get; private set; }

        /// <summary>
        /// 区域高度
        /// </summary>
        public int PartHeight { get; private set; }

        public bool isColored;

        //区域范围玩法变量
        /// <summary>
        /// 区域X最小值
        /// </summary>
        public int PosXMin { get; private set; }
        /// <summary>
        /// 区域X最大值
        /// </summary>
        public int PosXMax { get; private set; }
        /// <summary>
        /// 区域Y最小值
        /// </summary>
        public int PosYMin { get; private set; }
        /// <summary>
        /// 区域Y最大值
        /// </summary>
        public int PosYMax { get; private set; }

        /// <summary>
        /// 纹理图颜色区域Bit字符串
        /// </summary>
        public string Base64Str { get; private set; }

        /// <summary>
        /// 区域内所有点的集合
        /// </summary>
        public List<Vec2> PixelsVectors { get; private set; }

        /// <summary>
        /// 解析像素向量列表
        /// </summary>
        public void ParsePixelsVectors()
        {
            PixelsVectors = new List<Vec2>();
            byte[] bytes = Convert.FromBase64String(Base64Str);

            // BitArray reads bits least significant first within each byte; the mask must be
            // packed in that order. A mask shorter than width*height bits throws.
            BitArray bitArray = new BitArray(bytes);

            for (int i = 0; i < PartHeight; i++)
            {
                for (int j = 0; j < PartWidth; j++)
                {
                    if (!bitArray.Get(i * PartWidth + j))
                    {
                        continue;
                    }

                    Vec2 pixelsVector = new Vec2(j + PartStartPoint.x, i + PartStartPoint.y);
                    PixelsVectors.Add(pixelsVector);
                }
            }
        }

        /// <summary>
        /// 清空像素向量列表
        /// </summary>
        public void ClearPixelsVectors()
        {
            PixelsVectors.Clear();
            PixelsVectors = null;
        }
    }
}
