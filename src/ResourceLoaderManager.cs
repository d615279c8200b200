/*
 * Fetches album data, texture entries, texture info text and line-art textures, each in a
 * coroutine started on globalControl. Results come back through a callback whose first argument is
 * the error text, or null on success. The two server-only loaders request the path once and pass
 * the response through. The text and texture loaders try three sources in order: an asset under
 * Resources, then a file in the persistent-data Cache folder named by the MD5 of the server path,
 * then the server. A successful server response is then written to that cache file. Every path
 * waits at least one end of frame before the callback, so results never arrive in the same frame
 * as the call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.IO;
using System.Security.Cryptography;

namespace DigitalColoring
{
    /// <summary>
    /// 资源加载管理模块
    /// </summary>
    public class ResourceLoaderManager : BaseManager
    {
        public ResourceLoaderManager(GlobalControl globalControl) : base(globalControl)
        {
        }

        public override void Awake()
        {
            base.Awake();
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
        /// 获取服务器AlbumData
        /// </summary>
        /// <param name="path"></param>
        /// <param name="callBack"></param>
        public void LoadServerAlbumData(string path, Action<string, string> callBack)
        {
            globalControl.StartCoroutine(LoadServerAlbumDataIEnumerator(path, callBack));
        }

        /// <summary>
        /// Polls the request once per frame. On failure, both the error and whatever text came back
        /// are passed on.
        /// </summary>
        private IEnumerator LoadServerAlbumDataIEnumerator(string path, Action<string, string> callBack)
        {
            yield return new WaitForEndOfFrame();
            WWW www = new WWW(path);

            while (!www.isDone)
            {
                yield return new WaitForEndOfFrame();
            }

            if (www.error != null)
            {
                callBack(www.error, www.text);
                yield break;
            }
            callBack(null, www.text);
            yield break;
        }

        /// <summary>
        /// 获取服务器TextureItem
        /// </summary>
        /// <param name="path"></param>
        /// <param name="album"></param>
        /// <param name="callBack"></param>
        public void LoadServerTextureItem(string path, Album album, Action<string, string, Album> callBack)
        {
            globalControl.StartCoroutine(LoadServerTextureItemIEnumerator(path, album, callBack));
        }

        /// <summary>
        /// Same flow as the album request, with the album handed back unchanged so the caller can
        /// tell which album a response belongs to.
        /// </summary>
        private IEnumerator LoadServerTextureItemIEnumerator(string path, Album album, Action<string, string, Album> callBack)
        {
            yield return new WaitForEndOfFrame();
            WWW www = new WWW(path);

            while (!www.isDone)
            {
                yield return new WaitForEndOfFrame();
            }

            if (www.error != null)
            {
                callBack(www.error, www.text, album);
                yield break;
            }
            callBack(null, www.text, album);
            yield break;
        }

        /// <summary>
        /// 获取textureInfo
        /// </summary>
        /// <param name="path_local"></param>
        /// <param name="path_Server"></param>
        /// <param name="callBack"></param>
        public void LoadTextureInfo(string path_local, string path_Server, Action<string, string> callBack)
        {
            globalControl.StartCoroutine(LoadTextureInfoIEnumerator(path_local, path_Server, callBack));
        }

        private IEnumerator LoadTextureInfoIEnumerator(string path_local, string path_Server, Action<string, string> callBack)
        {
            yield return new WaitForEndOfFrame();
            // A built-in asset wins and skips both the cache and the network.
            TextAsset text = Resources.Load<TextAsset>(path_local);

            if (text != null)
            {
                callBack(null, text.text);
                yield break;
            }

            yield return new WaitForEndOfFrame();

            // The cache key is the 32-character lowercase hex MD5 of the full server path, so the
            // same path always maps to the same file.
            string md5Str = GetMd5String(path_Server);
            string cachePath = Application.persistentDataPath + "/Cache/";

            yield return new WaitForEndOfFrame();

            if (File.Exists(Path.Combine(cachePath, md5Str)))
            {
                // The cached file is read through WWW using a file URL, so this branch reports
                // errors the same way as the network branch.
                string filePath = "file:///" + Path.Combine(cachePath, md5Str);
                WWW www = new WWW(filePath);

                while (!www.isDone)
                {
                    yield return new WaitForEndOfFrame();
                }

                if (www.error != null)
                {
                    callBack(www.error, www.text);
                    yield break;
                }
                callBack(null, www.text);
            }
            else
            {
                WWW www = new WWW(path_Server);

                while (!www.isDone)
                {
                    yield return new WaitForEndOfFrame();
                }

                if (www.error != null)
                {
                    callBack(www.error, www.text);
                    yield break;
                }
                // The callback runs before the cache write, so an exception thrown inside it
                // prevents the file from being saved. Failed downloads are never cached.
                callBack(null, www.text);

                if (!Directory.Exists(cachePath))
                {
                    Directory.CreateDirectory(cachePath);
                }
                // The response is stored as text here, whereas the texture loader below stores raw
                // bytes.
                File.WriteAllText(Path.Combine(cachePath, md5Str), www.text);
            }
            yield break;
        }

        /// <summary>
        /// 获取线稿Texture
        /// </summary>
        /// <param name="path_local"></param>
        /// <param name="path_Server"></param>
        /// <param name="callBack"></param>
        public void LoadLineDarft(string path_local, string path_Server, Action<string, Texture2D> callBack)
        {
            globalControl.StartCoroutine(LoadLineDarftIEnumerator(path_local, path_Server, callBack));
        }

        /// <summary>
        /// Follows the same three-source order as the text loader, but the result is a Texture2D
        /// built by WWW from the downloaded or cached bytes.
        /// </summary>
        private IEnumerator LoadLineDarftIEnumerator(string path_local, string path_Server, Action<string, Texture2D> callBack)
        {
            yield return new WaitForEndOfFrame();
            Texture2D texture2D = Resources.Load<Texture2D>(path_local);

            if (texture2D != null)
            {
                callBack(null, texture2D);
                yield break;
            }

            yield return new WaitForEndOfFrame();

            string md5Str = GetMd5String(path_Server);
            string cachePath = Application.persistentDataPath + "/Cache/";

            yield return new WaitForEndOfFrame();

            if (File.Exists(Path.Combine(cachePath, md5Str)))
            {
                string filePath = "file:///" + Path.Combine(cachePath, md5Str);
                WWW www = new WWW(filePath);

                while (!www.isDone)
                {
                    yield return new WaitForEndOfFrame();
                }

                if (www.error != null)
                {
                    callBack(www.error, www.texture);
                    yield break;
                }
                callBack(null, www.texture);
            }
            else
            {
                WWW www = new WWW(path_Server);

                while (!www.isDone)
                {
                    yield return new WaitForEndOfFrame();
                }

                if (www.error != null)
                {
                    callBack(www.error, www.texture);
                    yield break;
                }
                callBack(null, www.texture);

                if (!Directory.Exists(cachePath))
                {
                    Directory.CreateDirectory(cachePath);
                }
                File.WriteAllBytes(Path.Combine(cachePath, md5Str), www.bytes);
            }
            yield break;
        }

        /// <summary>
        /// 获取fullName的MD5值
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        private string GetMd5String(string fullName)
        {
            // Hashes the UTF-8 bytes of the string and appends each byte as two lowercase hex
            // digits, giving a fixed 32-character name for input of any length.
            MD5 md5 = MD5.Create();
            byte[] hashBytes = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(fullName));
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            foreach (var item in hashBytes)
            {
                stringBuilder.Append(item.ToString("x2"));
            }

            return stringBuilder.ToString();
        }
    }
}
