/*
 * Opens, caches and stacks UI forms. On first open, a form is loaded from Resources using its
 * UIFormId name as both the prefab path and the component type name. It is instantiated under this
 * component's transform, stored in UIPools, initialized once and then shown, and later opens reuse
 * the pooled instance. Showing a form pushes it onto UIStack and pauses the previous top; hiding
 * pops the top and resumes the one below.
 */
using Doozy.Engine.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGameFramework.Runtime;

[DisallowMultipleComponent]
[AddComponentMenu("Game Framework/UI")]
public class UIComponent : GameFrameworkComponent
{
    Transform canvasTransform;
    Stack<UIFormLogic> UIStack;
    Transform CanvasTransform
    {
        get
        {
            if (canvasTransform == null)
            {
                canvasTransform = this.transform;
            }
            return canvasTransform;
        }
    }
    Dictionary<UIFormId, UIFormLogic> UIPools = new Dictionary<UIFormId, UIFormLogic>();
    public void OpenUIForm(UIFormId key, string uiGroupName = null)
    {

        // A pooled form is shown again without OnInit, and its OnShow pushes it once more, so the
        // same form can fill several stack entries.
        if (UIPools.ContainsKey(key))
        {
            UIPools[key].OnShow();
            return;
        }
        string path = Enum.GetName(typeof(UIFormId), key);
        GameObject go = Instantiate(path);
        // Type.GetType receives the bare enum name, so the form class must be found under that
        // name for the cast to give a non-null logic.
        UIFormLogic logic = go.GetComponent(Type.GetType(path)) as UIFormLogic;
        UIPools.Add(key, logic);
        logic.OnInit();
        logic.OnShow();
    }

    public void OpenUIFormCustom(UIFormId key, object obj = null)
    {

        if (UIPools.ContainsKey(key))
        {
            UIPools[key].OnShowCustom(obj);
            return;
        }
        string path = Enum.GetName(typeof(UIFormId), key);

        GameObject go = Instantiate(path);
        UIFormLogic logic = go.GetComponent(Type.GetType(path)) as UIFormLogic;
        UIPools.Add(key, logic);
        logic.OnInit();
        logic.OnShowCustom(obj);
    }

    /// <summary>
    /// Keys that were never opened are ignored.
    /// </summary>
    public void CloseUIForm(UIFormId key)
    {
        if (UIPools.ContainsKey(key))
        {
            UIPools[key].OnHide();
        }
    }
    public UIFormLogic GetUIForm(UIFormId key)
    {
        if (UIPools.ContainsKey(key))
        {
            return UIPools[key];
        }
        return null;
    }

    public GameObject PushPanel(UIFormLogic uIForm)
    {
        if (UIStack == null)
            UIStack = new Stack<UIFormLogic>();

        //判断一下栈里面是否有页面
        if (UIStack.Count > 0)
        {
            UIFormLogic nowTopPage = UIStack.Peek();
            nowTopPage.OnPause();
        }

        UIStack.Push(uIForm);
        return uIForm.gameObject;
    }

    public void PopPanel()
    {
        if (UIStack == null)
            return;

        // Pop removes the top entry, whichever form asked to hide.
        UIStack.Pop();
        if (UIStack.Count > 0)
        {
            UIFormLogic nextTopPage = UIStack.Peek();
            nextTopPage.OnResume();
        }

    }

    public GameObject Instantiate(string path)
    {
        // Passing false keeps the prefab's local layout relative to the canvas rather than its
        // world position.
        return Instantiate(Resources.Load<GameObject>(path), CanvasTransform, false);
    }
}

/// <summary>
/// Each name is also the Resources prefab path and the form's class name.
/// </summary>
public enum UIFormId
{
    UIMain,
    UIGame,
    UIEnd,
}
