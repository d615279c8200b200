/*
 * Drives a loading overlay made of a background, a spinning icon, a text, and two panels at the
 * top and bottom. ShowLoading puts the panels back at their starting positions, shows everything
 * and spins the icon every frame. HideLoading stops the spinner, hides the center pieces, and
 * slides the top panel up and the bottom panel down before deactivating the whole object. Each
 * call first stops the other's coroutine, so a hide interrupted by a new show leaves no slide
 * running. Child objects are found by name in Awake, which must run before either call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DigitalColoring
{
    /// <summary>
    /// 加载项
    /// </summary>
    public class LoadingItem : MonoBehaviour
    {
        private GameObject img_LoadingBg;

        private RectTransform img_LoadingTop;
        private RectTransform img_LoadingBottom;
        private Transform img_Loading;
        private GameObject img_LoadingText;

        /// <summary>
        /// Captured after any height scaling in Awake; every ShowLoading puts the panels back at
        /// these positions.
        /// </summary>
        private Vector2 img_LoadingTopStartPos;
        private Vector2 img_LoadingBottomStartPos;

        private Coroutine showLoadingCoroutine;
        private Coroutine hideLoadingCoroutine;

        private void Awake()
        {
            img_LoadingBg = transform.Find("img_LoadingBg").gameObject;

            img_LoadingTop = transform.Find("img_LoadingTop") as RectTransform;
            img_LoadingBottom = transform.Find("img_LoadingBottom") as RectTransform;
            img_Loading = transform.Find("img_Loading");
            img_LoadingText = transform.Find("img_LoadingText").gameObject;

            // On screens taller than 1920 pixels both panels grow in height by the same ratio. For
            // example, a 2400-high screen gives a ratio of 1.25, so a 200-high panel becomes 250.
            if (Screen.height > 1920)
            {
                img_LoadingTop.sizeDelta = new Vector2(img_LoadingTop.sizeDelta.x, img_LoadingTop.sizeDelta.y * Screen.height / 1920);
                img_LoadingBottom.sizeDelta = new Vector2(img_LoadingBottom.sizeDelta.x, img_LoadingBottom.sizeDelta.y * Screen.height / 1920);
            }

            img_LoadingTopStartPos = img_LoadingTop.anchoredPosition;
            img_LoadingBottomStartPos = img_LoadingBottom.anchoredPosition;
        }

        /// <summary>
        /// 显示加载界面
        /// </summary>
        public void ShowLoading()
        {
            if (hideLoadingCoroutine != null)
            {
                StopCoroutine(hideLoadingCoroutine);
                hideLoadingCoroutine = null;
            }

            gameObject.SetActive(true);
            img_LoadingBg.SetActive(true);

            img_LoadingTop.anchoredPosition = img_LoadingTopStartPos;
            img_LoadingBottom.anchoredPosition = img_LoadingBottomStartPos;
            img_Loading.gameObject.SetActive(true);
            img_LoadingText.SetActive(true);

            showLoadingCoroutine = StartCoroutine(ShowLoadingIEnumerator());
        }

        private IEnumerator ShowLoadingIEnumerator()
        {
            while (true)
            {
                // Rotates one degree per frame about the negative z axis.
                img_Loading.Rotate(-Vector3.forward);
                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// 隐藏加载界面
        /// </summary>
        public void HideLoading()
        {
            if (showLoadingCoroutine != null)
            {
                StopCoroutine(showLoadingCoroutine);
                showLoadingCoroutine = null;
            }

            img_LoadingBg.SetActive(false);
            img_Loading.gameObject.SetActive(false);
            img_LoadingText.SetActive(false);

            hideLoadingCoroutine = StartCoroutine(HideLoadingIEnumerator());
        }

        private IEnumerator HideLoadingIEnumerator()
        {
            yield return new WaitForEndOfFrame();

            // Each target sits one panel height beyond the origin, with x reset to 0. Speed is
            // chosen so the trip takes three frames at the current frame time. For a 300-unit
            // distance and 0.016 s frames, speed is 6250 and each frame moves 100 units.
            Vector2 img_LoadingTopTargetPos = new Vector2(0, img_LoadingTop.sizeDelta.y);
            float img_LoadingTopSpeed = (img_LoadingTopTargetPos - img_LoadingTopStartPos).magnitude / (3 * Time.deltaTime);

            Vector2 img_LoadingBottomTargetPos = new Vector2(0, -img_LoadingBottom.sizeDelta.y);
            float img_LoadingBottomSpeed = (img_LoadingBottomTargetPos - img_LoadingBottomStartPos).magnitude / (3 * Time.deltaTime);

            // Each panel steps along its fixed start-to-target direction and snaps onto the target
            // once the remaining gap is no larger than one step. This snap is what lets the exact
            // inequality test end the loop.
            while ((img_LoadingTop.anchoredPosition != img_LoadingTopTargetPos) || (img_LoadingBottom.anchoredPosition != img_LoadingBottomTargetPos))
            {
                if ((img_LoadingTop.anchoredPosition - img_LoadingTopTargetPos).magnitude <= img_LoadingTopSpeed * Time.deltaTime)
                {
                    img_LoadingTop.anchoredPosition = img_LoadingTopTargetPos;
                }
                else
                {
                    img_LoadingTop.anchoredPosition += ((img_LoadingTopTargetPos - img_LoadingTopStartPos).normalized * img_LoadingTopSpeed * Time.deltaTime);
                }

                if ((img_LoadingBottom.anchoredPosition - img_LoadingBottomTargetPos).magnitude <= img_LoadingBottomSpeed * Time.deltaTime)
                {
                    img_LoadingBottom.anchoredPosition = img_LoadingBottomTargetPos;
                }
                else
                {
                    img_LoadingBottom.anchoredPosition += ((img_LoadingBottomTargetPos - img_LoadingBottomStartPos).normalized * img_LoadingBottomSpeed * Time.deltaTime);
                }

                yield return new WaitForEndOfFrame();
            }

            // The object stays inactive until the next ShowLoading activates it.
            gameObject.SetActive(false);
        }
    }
}
