/*
 * Counts elapsed time toward a delay and invokes a callback once the delay is reached, optionally
 * showing the whole seconds left in a UI Text. Both constructors register the item with
 * TimeManger.Instance, which then calls Run every frame.
 */
using System;
using UnityEngine.UI;


public class TimerItem {
    private float currentTime;
    private float delayTime;
    private Action callback;
    private Text target;
    private TimeCoutMode timeMode;

    public float CurrentTime => currentTime;

    public TimerItem(float delayTime, Action callback, TimeCoutMode timeMode = TimeCoutMode.Defalut) {
        this.delayTime = delayTime;
        this.callback = callback;
        this.timeMode = timeMode;
        TimeManger.Instance.Register(this);
    }

    public TimerItem(Text obj, float delayTime, Action callback, TimeCoutMode mode = TimeCoutMode.Defalut) {
        this.delayTime = delayTime;
        this.callback = callback;
        target = obj;
        timeMode = mode;
        TimeManger.Instance.Register(this);
    }

    public virtual void Run(float time) {
        currentTime += time;
        if (currentTime >= delayTime) {
            callback();
            // Defalut and Single fire once and unregister. Other modes stay registered and fire
            // again after another delayTime.
            if (timeMode == TimeCoutMode.Defalut || timeMode == TimeCoutMode.Single) {
                TimeManger.Instance.UnRegister(this);
            } else {
                // Subtracting keeps the overshoot: with delay 2 and currentTime 2.1, counting
                // resumes from 0.1, not 0.
                currentTime -= delayTime;
            }
        }

        if (target != null) {
            // The cast truncates toward zero: delay 10 minus currentTime 3.7 gives 6.3, which is
            // shown as 6.
            target.text = ((int) (delayTime - currentTime)).ToString();
        }
    }
}
