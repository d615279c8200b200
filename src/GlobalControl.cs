/*
 * Creates the UI, resource loader and Umeng statistics managers when Unity calls Awake, then
 * forwards Awake, Start and Update to them, always in the same order: UI, loader, statistics. All
 * three are constructed before any of their Awake methods runs.
 */
using UnityEngine;

namespace DigitalColoring
{
    /// <summary>
    /// 全局控制
    /// </summary>
    public class GlobalControl : MonoBehaviour
    {
        /// <summary>
        /// UI管理模块
        /// </summary>
        private UIManager uiManager;

        /// <summary>
        /// 资源加载管理模块
        /// </summary>
        private ResourceLoaderManager resourceLoaderManager;

        /// <summary>
        /// 友盟统计管理模块
        /// </summary>
        private UMManger umManger;

        private void Awake()
        {
            // Each manager gets this object as its globalControl.
            uiManager = new UIManager(this);
            resourceLoaderManager = new ResourceLoaderManager(this);
            umManger = new UMManger(this);

            uiManager.Awake();
            resourceLoaderManager.Awake();
            umManger.Awake();
        }

        private void Start()
        {
            uiManager.Start();
            resourceLoaderManager.Start();
            umManger.Start();
        }

        private void Update()
        {
            uiManager.Update();
            resourceLoaderManager.Update();
            umManger.Update();
        }
    }
}
