/*
 * Base lifecycle for forms managed by UIComponent. OnInit caches the UIView and makes sure a
 * CanvasGroup exists, so it must run before show, pause, resume or hide; UIComponent calls it
 * once, on first open. Showing pushes the form onto the UI stack and hiding pops it, while pause
 * and resume only switch raycast blocking on the CanvasGroup. Unity's Update forwards each frame
 * to OnUpdate.
 */
using Doozy.Engine.Events;
using Doozy.Engine.UI;
using GameFramework.Event;
using UnityEngine;

/// <summary>
/// UI表单逻辑生命周期类
/// </summary>
public class UIFormLogic : MonoBehaviour
{
    public UIComponent UI;
    private UIView uIView;
    private CanvasGroup canvasGroup;

    /// <summary>
    /// 界面初始化
    /// </summary>
    public virtual void OnInit()
    {
        uIView = this.GetComponent<UIView>();

        canvasGroup = this.GetComponent<CanvasGroup>();

        if (canvasGroup == null)
        {
            // A CanvasGroup is added when missing, so OnPause and OnResume always have one to
            // change.
            canvasGroup = this.gameObject.AddComponent<CanvasGroup>();
        }

    }

    protected virtual void OnDepthChanged(int uiGroupDepth, int depthInUIGroup)
    {
    }

    public virtual void OnShowCustom(object obj = null)
    {
        UI.PushPanel(this);
        uIView.Show();
    }
    /// <summary>
    /// 界面显示
    /// </summary>
    public virtual void OnShow()
    {
        UI.PushPanel(this);
        uIView.Show();
    }

    public virtual void OnPause()
    {
        canvasGroup.alpha = 1f;
        canvasGroup.blocksRaycasts = false;
    }

    public virtual void OnResume()
    {
        canvasGroup.alpha = 1f;
        canvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// 界面隐藏
    /// </summary>
    public virtual void OnHide(bool instantly = false)
    {
        UI.PopPanel();
        uIView.Hide(instantly);
    }

    /// <summary>
    /// 界面更新
    /// </summary>
    public virtual void OnUpdate()
    {
    }
    /// <summary>
    /// Unity生命周期更新方法
    /// </summary>
    private void Update()
    {
        OnUpdate();
    }
}
