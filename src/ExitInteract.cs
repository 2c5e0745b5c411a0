/*
 * Defines the interaction and talk kinds, and an exit point that the player walks into. Entering
 * the trigger shows the "act" prompt and registers the exit with the current chapter. Acting
 * either walks the player to limitPos and runs a door flow item, or invokes onExit and loads
 * toSceneID at toExitID. When a scene is entered through this exit, InScene walks the player in to
 * inPos and gives control back.
 */
using Cinemachine;
using DG.Tweening;
using Fungus;
using System;
using UnityEngine;

//交互类型
public enum InteractType
{
    check,//检查
    talk,
    walk,
}
//对话类型
public enum TalkType
{
    sayDialogs,//对话1
    uisayDialogs,//对话2
}


public class ExitInteract : Interact
{
    //离开点
    public string exitID;
    //角色
    public string roleID;
    //新剧情
    public string startPart;
    //是否可交互
    public bool canInteract;
    //是否退出
    public bool canExit;
    //退出场景
    public Constant.Scene toSceneID;
    //退出到场景离开点
    public string toExitID;
    //退出回调
    public Action onExit;
    //行走检测
    private Transform act;
    /// <summary>
    /// limitPos and inPos are optional children; when either is missing, the walk ends at the
    /// exit's own position.
    /// </summary>
    private Transform limitPos;
    private Transform inPos;
    private void Awake()
    {
        // Type is fixed here, so any value set on the shared field elsewhere is overwritten on
        // load.
        type = InteractType.walk;
        act = transform.Find("act");
        limitPos = transform.Find("limitPos");
        inPos = transform.Find("inPos");
    }

    public void PreTask()
    {
        canInteract = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (GameEntry.Player.controller == null)
        {
            return;
        }

        // Entering needs a controllable player, while leaving only checks canInteract, so walking
        // out always hides the prompt even during scripted moves.
        if (!canInteract || !GameEntry.Player.controller.IsController)
        {
            return;
        }
        act.gameObject.SetActive(true);
        GameEntry.Chapters.curChapters.OnInteractEnter(this);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (GameEntry.Player.controller == null)
        {
            return;
        }

        if (!canInteract)
        {
            return;
        }
        act.gameObject.SetActive(false);
        GameEntry.Chapters.curChapters.OnInteractExit(this);
    }

    public override void OnAct()
    {
        act.gameObject.SetActive(false);
        // A closed exit walks the player up to limitPos and then runs a flow item such as
        // "door3_2" for roleID "3" and startPart "2".
        if (!canExit)
        {
            StartCoroutine(GameEntry.Player.controller.MoveToPos(transform.position,
            limitPos ? limitPos.position : transform.position,
            () =>
            {
                GameEntry.Chapters.curChapters.flowchart.DoFlowItem(string.Format("door{0}_{1}", roleID, startPart));
            }, false, true));
        }
        else
        {
            // onExit runs before the scene change starts, so it still sees the old scene.
            onExit?.Invoke();
            GameEntry.Chapters.curChapters.GoToScene(toSceneID, toExitID);
        }
    }

    public void InScene()
    {
        // The walk runs from the exit to inPos; player control is only restored once the walk's
        // callback fires.
        StartCoroutine(GameEntry.Player.controller.MoveToPos(transform.position,
            inPos ? inPos.position : transform.position,
            () =>
            {
                GameEntry.Chapters.curChapters.flowchart.CanPlayerController(true);
            }, false, true));
    }
}
