/*
 * Receives animation events on the role object and passes each one to its matching Action; an
 * unset action is skipped.
 */
using System;
using UnityEngine;

public class RoleEvent : MonoBehaviour
{
    //剧情结束
    public Action PlotComplete;
    //切换跑步
    public Action ChangeRun;
    //可交互
    public Action ReadyInteract;
    //不可交互
    public Action DelayInteract;
    //动画停止
    public Action Stop;
    //说话结束
    public Action TalkComplete;

    public void OnStop()
    {
        Stop?.Invoke();
    }

    public void OnTalkComplete()
    {
        TalkComplete?.Invoke();
    }

    public void OnPlotComplete()
    {
        PlotComplete?.Invoke();
    }

    public void OnChangeRun()
    {
        ChangeRun?.Invoke();
    }

    public void OnReadyInteract()
    {
        ReadyInteract?.Invoke();
    }

    public void OnDelayInteract()
    {
        DelayInteract?.Invoke();
    }

}
