/*
 * Describes one coloring picture: its name, size, SVG source, parts, and the geometry built from
 * that SVG. ParseParts expands each part's pixel list on demand and ClearParts releases them, with
 * IsParseParts tracking which state the parts are in. Coloring flags are reset separately and
 * leave the pixel data untouched.
 */
using System.Collections.Generic;
using Unity.VectorGraphics;

namespace DigitalColoring
{
    /// <summary>
    /// 纹理图片信息类
    /// </summary>
    public class TextureInfo
    {
        /// <summary>
        /// 纹理图名
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 纹理图宽度
        /// </summary>
        public int TexWidth { get; private set; }

        /// <summary>
        /// 纹理图高度
        /// </summary>
        public int TexHeight { get; private set; }

        /// <summary>
        /// 纹理图SVG字符串
        /// </summary>
        public string SVGStr { get; private set; }

        /// <summary>
        /// 区域列表
        /// </summary>
        public List<Part> PartsList { get; private set; }

        /// <summary>
        /// 是否已解析part类
        /// </summary>
        public bool IsParseParts { get; private set; }

        /// <summary>
        /// 几何图形对象
        /// </summary>
        public List<VectorUtils.Geometry> SVGGeometry { get; private set; }

        /// <summary>
        /// 解析part类
        /// </summary>
        public void ParseParts()
        {
            // The flag makes repeated calls free; pixel lists are decoded only once until
            // ClearParts resets it.
            if (IsParseParts)
            {
                return;
            }

            foreach (Part part in PartsList)
            {
                part.ParsePixelsVectors();
            }

            IsParseParts = true;
        }

        /// <summary>
        /// 清空part类
        /// </summary>
        public void ClearParts()
        {
            // Each part's clear calls Clear on its pixel list, which is null before
            // ParsePixelsVectors has run. This must therefore follow a ParseParts and must not run
            // twice in a row.
            foreach (Part part in PartsList)
            {
                part.ClearPixelsVectors();
            }

            IsParseParts = false;
        }

        /// <summary>
        /// 清空已着色part
        /// </summary>
        public void ClearHistoricalColored()
        {
            foreach (Part item in PartsList)
            {
                item.isColored = false;
            }
        }

        /// <summary>
        /// 是否包含partId
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool ContainsPartId(int id)
        {
            // Scans the list in order and returns on the first match; an empty list gives false.
            foreach (Part part in PartsList)
            {
                if (part.PartId.Equals(id))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 设置几何图形对象
        /// </summary>
        /// <param name="geometry"></param>
        public void SetSVGGeometry(List<VectorUtils.Geometry> geometry)
        {
            // Stores the given list reference as is.
            SVGGeometry = geometry;
        }
    }
}
