/*
 * Holds the GlobalControl it is built with and gives subclasses empty virtual Awake, Start and
 * Update hooks to override; none of them does anything here.
 */
namespace DigitalColoring
{
    /// <summary>
    /// 管理模块基类
    /// </summary>
    public class BaseManager
    {
        /// <summary>
        /// 全局控制
        /// </summary>
        protected GlobalControl globalControl;

        public BaseManager(GlobalControl globalControl)
        {
            this.globalControl = globalControl;
        }

        public virtual void Awake()
        {
        }

        public virtual void Start()
        {
        }

        public virtual void Update()
        {
        }
    }
}
