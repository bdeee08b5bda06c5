/*
 * Keeps a list of timers and advances each one every frame by Time.deltaTime. Instance is set in
 * Awake, so timers can register only after this component has awoken. Register ignores duplicates,
 * and UnRegister ignores timers that are not in the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeManger : MonoBehaviour {
    public static TimeManger Instance;
    private List<TimerItem> timerList;

    private void Awake() {
        Instance = this;
        timerList = new List<TimerItem>();
    }

    // Update is called once per frame
    private void Update() {
        Run(Time.deltaTime);
    }

    private void Run(float time) {
        if (timerList == null || timerList.Count == 0) {
            return;
        }

        // 从后往前，一次性的计时器到点后移出列表，不会跳过它后面的计时器
        for (var i = timerList.Count - 1; i >= 0; i--) {
            var timer = timerList[i];
            if (timer != null) {
                timer.Run(time);
            }
        }
    }

    public void Register(TimerItem timer) {
        if (!timerList.Contains(timer)) {
            timerList.Add(timer);
        }
    }

    public void UnRegister(TimerItem objectItem) {
        if (timerList.Contains(objectItem)) {
            timerList.Remove(objectItem);
        }
    }
}
