/*
 * Starts Umeng analytics in Awake, passing an app key and a channel string derived from the
 * device.
 */
using UnityEngine;

namespace DigitalColoring
{
    /// <summary>
    /// 友盟统计管理模块
    /// </summary>
    public class UMManger : BaseManager
    {
        public UMManger(GlobalControl globalControl) : base(globalControl)
        {
        }

        public override void Awake()
        {
            base.Awake();

            Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", GetChannel());
        }

        public override void Start()
        {
            base.Start();
        }

        public override void Update()
        {
            base.Update();
        }

        /// <summary>
        /// 获取渠道
        /// </summary>
        /// <returns></returns>
        private string GetChannel()
        {
            //安卓
            if (Application.platform == RuntimePlatform.Android)
            {
                // On Android the channel is the device brand from android.os.Build.BRAND,
                // lowercased.
                AndroidJavaClass clsBuild = new AndroidJavaClass("android.os.Build");
                return clsBuild.GetStatic<string>("BRAND").ToLower();
            }
            //iOS
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // On iOS a height-to-width ratio under 1.5 is reported as iPad: 2048x1536 gives
                // 1.33 and reports iPad, while 2532x1170 gives about 2.16 and reports iPhone. Any
                // other platform gets an empty string.
                if ((float)Screen.height / Screen.width < 1.5f)
                {
                    return "iPad";
                }
                else
                {
                    return "iPhone";
                }
            }
            return string.Empty;
        }
    }
}
