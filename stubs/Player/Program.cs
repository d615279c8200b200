// Stand-in for the Unity player: builds the scene the game expects, runs N frames (default 1) on
// the stand-in engine and prints the scene's tree. It is not Unity.
using System;
using DigitalColoring;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            BuildScene();
            int frames = args.Length > 0 ? int.Parse(args[0]) : 1;
            for (int i = 0; i < frames; i++)
            {
                Scene.RunFrame();
            }
            foreach (GameObject gameObject in Scene.Objects)
            {
                if (gameObject.transform.parent == null)
                {
                    Print(gameObject.transform, 0);
                }
            }
        }

        /// <summary>The scene the game starts with: a "Canvas" and the object carrying GlobalControl.</summary>
        public static GlobalControl BuildScene()
        {
            new GameObject("Canvas", typeof(RectTransform));
            return new GameObject("GlobalControl").AddComponent<GlobalControl>();
        }

        private static void Print(Transform transform, int depth)
        {
            Console.WriteLine(new string(' ', depth * 2) + transform.gameObject.name + (transform.gameObject.activeSelf ? " (active)" : " (inactive)"));
            for (int i = 0; i < transform.childCount; i++)
            {
                Print(transform.GetChild(i), depth + 1);
            }
        }
    }
}
