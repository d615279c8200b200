/*
 * Manages UI panels as a stack whose top panel is the active one. Pushing and popping pass the
 * pause, enter, exit and resume calls along the stack. Each panel type is created once from a
 * prefab under Resources/UIPanelPrefabs, named after the enum value, and reused from a dictionary
 * after that. Awake opens the selection panel as the first screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DigitalColoring
{
    public class UIManager : BaseManager
    {
        /// <summary>
        /// UI面板堆栈
        /// </summary>
        private Stack<BasePanel> uiPanelStack;

        /// <summary>
        /// UI面板字典
        /// </summary>
        private Dictionary<PanelType, BasePanel> uiPanelDict;

        public UIManager(GlobalControl globalControl) : base(globalControl)
        {
            uiPanelStack = new Stack<BasePanel>();
            uiPanelDict = new Dictionary<PanelType, BasePanel>();
        }

        public override void Awake()
        {
            base.Awake();
            PushPanel(PanelType.SelectionPanel);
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
        /// 压入UI面板
        /// </summary>
        public void PushPanel(PanelType panelType)
        {
            // The current top panel is paused before the new panel's OnEnter runs.
            if (uiPanelStack.Count > 0)
            {
                BasePanel topPanel = uiPanelStack.Peek();
                topPanel.OnPause();
            }

            if (!uiPanelDict.ContainsKey(panelType))
            {
                BasePanel panelInstance = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<BasePanel>("UIPanelPrefabs/" + panelType.ToString()));

                // The instance is placed under the object named Canvas, keeping its local layout,
                // and receives both managers before its first use.
                panelInstance.transform.SetParent(GameObject.Find("Canvas").transform, false);
                panelInstance.PanelInit(globalControl, this);

                uiPanelDict.Add(panelType, panelInstance);
            }

            BasePanel panel = uiPanelDict[panelType];
            // Pushing a type already on the stack pushes the same instance again, so the stack can
            // hold it more than once.
            uiPanelStack.Push(panel);
            panel.OnEnter();
        }

        /// <summary>
        /// 弹出UI面板
        /// </summary>
        public void PopPanel()
        {
            // Popping an empty stack does nothing. Popping the last panel exits it and resumes
            // nothing.
            if (uiPanelStack.Count <= 0)
            {
                return;
            }

            BasePanel topPanel = uiPanelStack.Pop();
            topPanel.OnExit();

            if (uiPanelStack.Count <= 0)
            {
                return;
            }

            BasePanel panel = uiPanelStack.Peek();
            panel.OnResume();
        }
    }
}
