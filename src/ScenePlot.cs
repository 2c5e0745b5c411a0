/*
 * Base for per-scene cutscene scripts: OnPlot is the hook to override, DelayRun runs an action or
 * nested coroutine after a delay, and SetPlotPoint reports the plot done.
 */
using DG.Tweening;
using Fungus;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//场景剧情
public class ScenePlot : MonoBehaviour
{
    public virtual void OnPlot()
    {

    }

    public IEnumerator DelayRun(float _delay, Action _action)
    {
        yield return new WaitForSeconds(_delay);
        _action?.Invoke();
    }

    public IEnumerator DelayRun(float _delay, IEnumerator _action)
    {
        yield return new WaitForSeconds(_delay);
        // Yielding the enumerator runs it as a nested coroutine, so DelayRun finishes only when it
        // does.
        yield return _action;
    }

    public void SetPlotPoint()
    {
        GameEntry.Chapters.curChapters.chaptersPlot.OnPlotComplete();
    }
}
