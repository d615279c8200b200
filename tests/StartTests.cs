/*
 * Runs startup and the UI panel stack inside the scene harness, and checks which analytics channel
 * id each platform gets. The tests write statics such as Application.platform and Screen size, so
 * they depend on running one at a time.
 */
using DigitalColoring;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_OpensSelectionPanelUnderCanvas_AndStartsAnalytics()
        {
            Scene.Clear();
            // On a non-mobile platform no channel is chosen, so ChannelId stays empty.
            Application.platform = RuntimePlatform.LinuxPlayer;
            Player.Program.BuildScene();
            Scene.RunFrame();

            // Instantiated prefabs get the "(Clone)" suffix, so the panel is looked up by that
            // name.
            Transform panel = GameObject.Find("Canvas").transform.Find("SelectionPanel(Clone)");
            Assert.True(panel.gameObject.activeSelf);
            Assert.Equal("YOUR_UMENG_APP_KEY", Umeng.Analytics.AppKey);
            Assert.Equal("", Umeng.Analytics.ChannelId);
        }

        [Fact]
        public void PanelStack_PausesEntersExitsAndResumes_OneInstancePerType()
        {
            Scene.Clear();
            UIManager uiManager = new UIManager(Player.Program.BuildScene());
            Transform canvas = GameObject.Find("Canvas").transform;
            uiManager.PushPanel(PanelType.SelectionPanel);
            // The panel is at index 1 because Canvas already holds one child before the first
            // push.
            GameObject panel = canvas.GetChild(1).gameObject;

            // Pushing the same type again adds no second instance.
            uiManager.PushPanel(PanelType.SelectionPanel);
            Assert.Equal(2, canvas.childCount);
            Assert.True(panel.activeSelf);

            // Only the second pop hides the panel. A pop on the emptied stack neither throws nor
            // changes it.
            uiManager.PopPanel();
            Assert.True(panel.activeSelf);
            uiManager.PopPanel();
            Assert.False(panel.activeSelf);
            uiManager.PopPanel();
            Assert.False(panel.activeSelf);
        }

        [Fact]
        public void Channel_IsAndroidBrandOrIosDeviceByAspect()
        {
            UMManger umManger = new UMManger(null);
            Application.platform = RuntimePlatform.Android;
            // The Android branch reads this brand and uses it in lower case as the channel id.
            new AndroidJavaClass("android.os.Build").SetStatic("BRAND", "HUAWEI");
            umManger.Awake();
            Assert.Equal("huawei", Umeng.Analytics.ChannelId);

            Application.platform = RuntimePlatform.IPhonePlayer;
            // 1536/2048 = 0.75 counts as a tablet, while 750/1334 (about 0.56) gives the phone
            // channel.
            Screen.width = 1536;
            Screen.height = 2048;
            umManger.Awake();
            Assert.Equal("iPad", Umeng.Analytics.ChannelId);
            Screen.width = 750;
            Screen.height = 1334;
            umManger.Awake();
            Assert.Equal("iPhone", Umeng.Analytics.ChannelId);
            // Restores the desktop platform so later tests skip the mobile branches.
            Application.platform = RuntimePlatform.LinuxPlayer;
        }
    }
}
