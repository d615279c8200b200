/*
 * Records one picture's coloring history: its album and texture, a progress string, the prompts
 * left, a save timestamp and the list of colored part ids. After construction, values change only
 * through the two setters and UpdateStorageTime.
 */
using System;
using System.Collections.Generic;

namespace DigitalColoring
{
    /// <summary>
    /// 历史着色对象
    /// </summary>
    public class HistoricalObject
    {
        /// <summary>
        /// 图集名字
        /// </summary>
        public string AlbumName { get; private set; }
        /// <summary>
        /// 纹理图名字
        /// </summary>
        public string TextureInfoName { get; private set; }

        /// <summary>
        /// 纹理图文件夹名字
        /// </summary>
        public string TextureInfoFolderName { get; private set; }

        /// <summary>
        /// 着色进度
        /// </summary>
        public string ColoringProgress { get; private set; }

        /// <summary>
        /// 着色提示次数
        /// </summary>
        public int NumberOfPrompts { get; private set; }

        /// <summary>
        /// 存储时间
        /// </summary>
        public string StorageTime { get; private set; }

        /// <summary>
        /// 已着色Id列表
        /// </summary>
        public List<int> List_HistoricalColoring { get; private set; }

        /// <summary>
        /// Leaves every property at its default, so List_HistoricalColoring is null here rather
        /// than empty.
        /// </summary>
        public HistoricalObject()
        {
        }

        /// <summary>
        /// A new record starts with 3 prompts and an empty list of colored ids. Progress and
        /// storage time stay null until they are set.
        /// </summary>
        public HistoricalObject(string albumName, string textureInfoName, string textureInfoFolderName)
        {
            this.AlbumName = albumName;
            this.TextureInfoName = textureInfoName;
            this.TextureInfoFolderName = textureInfoFolderName;

            this.NumberOfPrompts = 3;

            this.List_HistoricalColoring = new List<int>();
        }

        /// <summary>
        /// 设置着色进度
        /// </summary>
        /// <param name="value"></param>
        public void SetColoringProgress(string value)
        {
            this.ColoringProgress = value;
        }

        /// <summary>
        /// 设置着色提示次数
        /// </summary>
        /// <param name="number"></param>
        public void SetNumberOfPrompts(int number)
        {
            this.NumberOfPrompts = number;
        }

        /// <summary>
        /// 更新存储时间
        /// </summary>
        public void UpdateStorageTime()
        {
            // Uses local time formatted with the current culture, so the string's layout depends
            // on device settings.
            StorageTime = DateTime.Now.ToString();
        }
    }
}
