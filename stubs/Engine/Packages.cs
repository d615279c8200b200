// Stand-in for Unity's Vector Graphics package (Unity.VectorGraphics) and the Umeng analytics SDK
// (Umeng): only what the game's scripts name. It is neither product.
using System;

namespace Unity.VectorGraphics
{
    public static class VectorUtils
    {
        public class Geometry
        {
        }
    }
}

namespace Umeng
{
    /// <summary>Keeps the app key and channel it is started with and prints one line; sends nothing.</summary>
    public static class Analytics
    {
        public static string AppKey { get; private set; }
        public static string ChannelId { get; private set; }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            AppKey = appKey;
            ChannelId = channelId;
            Console.WriteLine("Umeng analytics started: appKey=" + appKey + ", channel=" + channelId);
        }
    }
}
