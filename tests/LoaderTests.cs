using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DigitalColoring;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Serves the test's own files on 127.0.0.1 in place of the game's content server; others are 404.</summary>
    public sealed class ContentServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public readonly string Url;
        /// <summary>
        /// Incremented on the listener's background loop through Interlocked; tests read it to tell
        /// a network fetch from a cache or Resources hit.
        /// </summary>
        public int Requests;

        public ContentServer()
        {
            // Binding port 0 lets the system pick a free loopback port; the probe is stopped so
            // HttpListener can take that port for its prefix.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                Interlocked.Increment(ref Requests);
                // The key is the request path without its leading slash, so a request for Url +
                // "cat.json" looks up "cat.json"; a missing key gets status 404 with body
                // "missing".
                if (!Files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out byte[] body))
                {
                    context.Response.StatusCode = 404;
                    body = Encoding.UTF8.GetBytes("missing");
                }
                await context.Response.OutputStream.WriteAsync(body);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    public class LoaderTests : IDisposable
    {
        private readonly ContentServer server = new ContentServer();
        private readonly ResourceLoaderManager loader;
        private readonly string cachePath;

        public LoaderTests()
        {
            Scene.Clear();
            loader = new ResourceLoaderManager(Player.Program.BuildScene());
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "DigitalColoringTests", Guid.NewGuid().ToString("N"));
            cachePath = Path.Combine(Application.persistentDataPath, "Cache");
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private static void RunFramesUntil(Func<bool> done)
        {
            // Up to 500 frames with 5 ms sleeps, about 2.5 seconds plus frame time, give the
            // background HTTP tasks time to finish; the final assert fails the test if done is
            // still false.
            for (int i = 0; i < 500 && !done(); i++)
            {
                Scene.RunFrame();
                Thread.Sleep(5);
            }
            Assert.True(done());
        }

        private string CacheFile(string url)
        {
            // The expected cache name is the lowercase hex MD5 of the URL's UTF-8 bytes, 32
            // characters, under Cache in persistentDataPath.
            return Path.Combine(cachePath, Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(url))).ToLowerInvariant());
        }

        private (string error, string text) LoadTextureInfo(string path_local, string path_Server)
        {
            (string, string) result = default;
            bool done = false;
            loader.LoadTextureInfo(path_local, path_Server, (error, text) => { result = (error, text); done = true; });
            RunFramesUntil(() => done);
            return result;
        }

        [Fact]
        public void LoadServerAlbumData_GivesBody_OrErrorAndBody()
        {
            server.Files["albums.json"] = Encoding.UTF8.GetBytes("[\"animals\"]");
            List<(string error, string text)> results = new List<(string, string)>();
            loader.LoadServerAlbumData(server.Url + "albums.json", (error, text) => results.Add((error, text)));
            loader.LoadServerAlbumData(server.Url + "gone.json", (error, text) => results.Add((error, text)));
            RunFramesUntil(() => results.Count == 2);

            // The two requests run at once, so results may arrive in either order, hence Contains;
            // the 404 case still hands the body "missing" along with the error text.
            Assert.Contains((null, "[\"animals\"]"), results);
            Assert.Contains(results, r => r.error == "404 Not Found" && r.text == "missing");
        }

        [Fact]
        public void LoadServerTextureItem_GivesBodyAndHandsTheAlbumBack()
        {
            server.Files["animals.json"] = Encoding.UTF8.GetBytes("[\"cat\"]");
            // AlbumCategory has no members, so default gives the value 0.
            Album album = new Album(default(AlbumCategory), "animals", "animals_folder");
            Album returned = null;
            string body = null;
            loader.LoadServerTextureItem(server.Url + "animals.json", album, (error, text, a) => { body = text; returned = a; });
            RunFramesUntil(() => returned != null);

            Assert.Equal("[\"cat\"]", body);
            Assert.Same(album, returned);
        }

        [Fact]
        public void LoadTextureInfo_TakesResourcesThenCacheThenServer_AndCachesOnlySuccess()
        {
            Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "Resources", "TestInfo"));
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "TestInfo", "bundled.json"), "bundled");
            Assert.Equal((null, "bundled"), LoadTextureInfo("TestInfo/bundled", server.Url + "bundled.json"));
            // No request at all shows the Resources copy answered without the server.
            Assert.Equal(0, server.Requests);

            string url = server.Url + "cat.json";
            server.Files["cat.json"] = Encoding.UTF8.GetBytes("v1");
            Assert.Equal((null, "v1"), LoadTextureInfo("TestInfo/cat", url));
            Assert.Equal("v1", File.ReadAllText(CacheFile(url)));
            server.Files["cat.json"] = Encoding.UTF8.GetBytes("v2");
            // The server now holds v2, yet v1 comes back, so the cached file is read before the
            // server.
            Assert.Equal((null, "v1"), LoadTextureInfo("TestInfo/cat", url));

            (string error, string text) failed = LoadTextureInfo("TestInfo/dog", server.Url + "dog.json");
            Assert.Equal("404 Not Found", failed.error);
            Assert.False(File.Exists(CacheFile(server.Url + "dog.json")));
        }

        [Fact]
        public void LoadLineDarft_DecodesServedPng_AndServesItFromCacheAfter()
        {
            // A PNG's signature and IHDR chunk start: width 3, height 2.
            byte[] png = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 3, 0, 0, 0, 2, 8, 6, 0, 0, 0 };
            string url = server.Url + "cat.png";
            server.Files["cat.png"] = png;
            for (int call = 0; call < 2; call++)
            {
                Texture2D texture = null;
                loader.LoadLineDarft("TestInfo/cat", url, (error, t) => texture = t);
                RunFramesUntil(() => texture != null);
                Assert.Equal((3, 2), (texture.width, texture.height));
                Assert.Equal(png, File.ReadAllBytes(CacheFile(url)));
                // The count stays 1 on the second pass, so that load came from the cache file
                // written by the first.
                Assert.Equal(1, server.Requests);
            }
        }
    }
}
