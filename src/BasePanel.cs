using UnityEngine;

namespace DigitalColoring
{
    /// <summary>
    /// UI面板基类
    /// </summary>
    public class BasePanel : MonoBehaviour
    {
        /// <summary>
        /// 全局控制
        /// </summary>
        protected GlobalControl globalControl;

        /// <summary>
        /// UI管理模块
        /// </summary>
        protected UIManager uiManager;

        /// <summary>
        /// 面板初始化
        /// </summary>
        public virtual void PanelInit(GlobalControl globalControl, UIManager uiManager)
        {
            this.globalControl = globalControl;
            this.uiManager = uiManager;
        }

        /// <summary>
        /// 面板进入
        /// </summary>
        public virtual void OnEnter()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// 面板暂停
        /// </summary>
        public virtual void OnPause()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 面板恢复
        /// </summary>
        public virtual void OnResume()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// 面板退出
        /// </summary>
        public virtual void OnExit()
        {
            gameObject.SetActive(false);
        }
    }
}
