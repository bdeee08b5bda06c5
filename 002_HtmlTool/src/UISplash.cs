/*
 * Runs a splash screen with three parts: a progress bar driven by Updating, a run of slides copied
 * from imgPanel into panel and scrolled left one canvas width at a time, and a skip button. Start
 * reads the parent canvas width, which is used as the slide step, and two seconds later calls
 * ResetSize to scale the slides. LoadingSplash plays the slides and closes the splash at its end
 * only if loaded is already set. LoadedSplash sets loaded and, after its delay, shows the skip
 * button that closes the splash. SplashClose fades the Splash object out, hides it and clears the
 * slides from panel.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UISplash: X_SingletonMonoBehaviour<UISplash>
    {
        [SerializeField] private GameObject Splash;
        [SerializeField] private Transform  panel;//用于显示视频、图片
        [SerializeField] private Transform  imgPanel;//用于显示视频、图片
        [SerializeField] private Scrollbar  updateS;
        [SerializeField] private Button     skipB;//跳过按钮
        [SerializeField] private Text       skipBT;//跳过按钮文字
        private bool  loaded;//是否加载完
        private bool  isResize;//是否已经缩放屏幕大小
        private float currF;
        private float targetF;
        private bool isLerp;
        
        private float waitShowPlaneTime = 1.8f;
        private float movePlaneTime     = 0.67f;
        /// <summary>
        /// Fallback width, used only when Start finds no parent Canvas.
        /// </summary>
        private float screenW = 1080;//控件所在Canvas宽度
        public override void Awake()
        {
            base.Awake();
            // The panel starts almost transparent; ResetSize fades it to full opacity over 0.3 s
            // once the images are scaled.
            if (imgPanel != null
                && imgPanel.GetComponent<CanvasGroup>())
            {
                imgPanel.GetComponent<CanvasGroup>().alpha = 0.1f;
            }
        }

        public async void Start()
        {
            // The canvas width becomes the distance between slides and the length of each scroll
            // step.
            if (GetComponentInParent<Canvas>())
            {
                screenW = GetComponentInParent<Canvas>().GetComponent<RectTransform>().rect.width;
            }
            await new WaitForSeconds(2);
            ResetSize();
        }

        private void OnEnable() { }


        private void OnDisable()
        {
            // Clears the skip listener added by LoadedSplash, so a later LoadedSplash call does
            // not stack a second close handler.
            skipB.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// 更新当前进度
        /// </summary>
        /// <param name="f"></param>
        public void Updating(float f)
        {
            targetF = f;
            // Only one lerp runs at a time. Later calls just raise targetF, and the running loop
            // picks it up; once it has ended, the next call starts a new one.
            if (!isLerp) { StartCoroutine(LerpFloat()); }
        }

        private IEnumerator LerpFloat()
        {
            isLerp = true;
            if (updateS == null || updateS.gameObject == null) { yield break; }
            updateS.size = 0;
            if (!updateS.gameObject.activeInHierarchy) { updateS.gameObject.SetActive(true); }
            while (currF < targetF)
            {
                // Steps by 0.04 and clamps to targetF. From 0 toward 0.1 the bar reads 0.04, 0.08,
                // then 0.1.
                currF = currF + 0.04f > targetF ? targetF : currF + 0.04f;
                updateS.size = currF;
                yield return new WaitForSeconds(0.005f);
            }
            isLerp = false;
            // Clamping makes currF equal targetF exactly, so a target of 1 passes this check and
            // hides the bar.
            if (currF > 0.99999f)
            {
                Updated();
            }
        }

        private void Updated()
        {
            if (updateS && updateS.gameObject && updateS.gameObject.activeInHierarchy)
            {
                updateS.gameObject.SetActive(false);
                StopCoroutine("LerpFloat");
            }
        }

        //热更完成或者加载完成
        public async void LoadedSplash(float t = 0)
        {
            // Set before the delay, so a LoadingSplash that finishes during the wait still closes
            // the splash.
            loaded = true;
            await new WaitForSeconds(t);
            if (skipB)
            {
                skipB.gameObject.SetActive(true);
                skipB.onClick.AddListener(() => { SplashClose(0.3f); });
            }
        }

        //开场视频/图片播放完毕
        private void SplashClose(float t = 0.16f)
        {
            // Stops a second call from starting another fade while one close is running.
            if (SplashClosing) { return; }
            SplashClosing = true;
            if (Splash)
            {
                if (Splash.GetComponent<CanvasGroup>())
                {
                    // Fades the Splash CanvasGroup to 0 over t seconds; hiding it and clearing
                    // panel wait for the fade to complete.
                    DOTween.To(() => Splash.GetComponent<CanvasGroup>().alpha, (x) => Splash.GetComponent<CanvasGroup>().alpha = x, 0,
                               t).OnComplete(() =>
                                             {
                                                 Splash.SetActive(false);
                                                 panel.DestroyChildren();
                                             });
                }
                else
                {
                    Splash.SetActive(false);
                    panel.DestroyChildren();
                }
            }
            SplashClosing = false;
        }

        private bool SplashClosing;
        //开场视频/图片播放
        public async void LoadingSplash(float t = 0)
        {
            await new WaitForSeconds(t);
            if (imgPanel)
            {
                // With three slides the label reads 4 at the start, then 3, 2 and 1 as each slide
                // comes in.
                if (skipBT != null) { skipBT.text = "跳过 " + (imgPanel.childCount + 1); }
                for (int i = 0; i < imgPanel.childCount; i++)
                {
                    var obj = Instantiate(imgPanel.GetChild(i), panel);
                    // Each copy is placed (i + 1) canvas widths to the right of panel's origin.
                    // With width 1080, the copy at i = 1 sits at x = 2160, which is reached after
                    // two left scrolls.
                    obj.GetComponent<RectTransform>().anchoredPosition = new
                        Vector2(
                                (i + 1)
                              * screenW
                              , 0);
                    obj.gameObject.SetActive(true);//默认未激活
                    await new WaitForSeconds(waitShowPlaneTime);
                    if (skipBT != null)
                    {
                        skipBT.text = "跳过 " + (imgPanel.childCount - i);
                    }
                    // Scrolls panel one width left, bringing the copy just shown into view.
                    await MoveWindowAsync(null, false, movePlaneTime);
                    // Stops the loop if imgPanel has been destroyed while the scroll was awaited.
                    if (imgPanel == null)
                    {
                        break;
                    }
                }
                await new WaitForSeconds(waitShowPlaneTime);
            }
            // If loading has not been reported yet, the splash stays up after the last slide.
            if (loaded)
            {
                SplashClose();
            }
        }

        private async Task MoveWindowAsync(Action action, bool leftRight, float time, bool correct = false)
        {
            // When leftRight is false the target x is one width to the left; when it is true, one
            // width to the right.
            var f = panel.localPosition.x + (leftRight ? screenW : -screenW);
            panel.DOLocalMoveX(f, time, true).SetEase(Ease.OutCubic).OnComplete(() =>
                                                                         {
                                                                             if (correct)
                                                                             {
                                                                                 panel.localPosition = Vector2.zero;
                                                                             }
                                                                             action?.Invoke();
                                                                         });
            // Waits slightly longer than the tween, so a caller that awaits this sees the move,
            // and any reset or callback, already done.
            await Task.Delay(TimeSpan.FromSeconds(time + 0.01f));
        }
        //重置缩放控件大小
        public async void ResetSize()
        {
            // isResize makes the scaling run at most once.
            if (imgPanel && !isResize)
            {
                isResize = true;
                if (imgPanel.GetComponent<CanvasGroup>()) { imgPanel.GetComponent<CanvasGroup>().DOFade(1, 0.3f); }
                // Brief wait before the RectTransform sizes are read below.
                await new WaitForSeconds(0.01f);
                for (int i = 0; i < imgPanel.childCount; i++)
                {
                    if (i == 0) { SetSize(imgPanel.GetChild(i).GetChild(0), true); }
                    else { SetSize(imgPanel.GetChild(i).GetChild(0)); }
                }
                if (imgPanel.childCount > 0)
                {
                    // The first slide is moved under panel and so is not copied again by
                    // LoadingSplash's loop.
                    imgPanel.GetChild(0).parent = panel;
                }
            }
        }

        private void SetSize(Transform rawImg, bool ease = false)
        {
            var size = rawImg.GetComponent<RectTransform>().rect.size;

            var size1 = rawImg.parent.GetComponent<RectTransform>().rect.size;

            // Scales the image by the larger of the two fit factors, so it covers its parent. An
            // image of 200x100 in a 100x100 parent keeps 200x100; one of 50x100 becomes 100x200.
            var size2 = size.x / size1.x > size.y / size1.y ? size * (size1.y / size.y) : size * (size1.x / size.x);
            if (ease)
            {
                rawImg.GetComponent<RectTransform>().DOSizeDelta(size2, 0.3f, true);
            }
            else
            {
                rawImg.GetComponent<RectTransform>().sizeDelta = size2;
            }
        }
    }
