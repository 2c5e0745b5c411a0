/*
 * A checkable scene item. While the player stands in its trigger, it shows the "act" prompt and
 * registers itself with the current chapter. On acting, the player walks to the optional "pos"
 * child and a Fungus flow named from roleID and startPart runs. PreTask turns the item on for
 * interaction.
 */
using UnityEngine;

public class ItemInteract : Interact
{
    //角色
    public string roleID;
    //新剧情
    public string startPart;
    //是否可交互
    public bool canInteract;

    private Animator animator;
    private Transform act;
    private Transform pos;

    private void Awake()
    {
        type = InteractType.check;
        animator = GetComponent<Animator>();
        act = transform.Find("act");
        pos = transform.Find("pos");
    }

    public void PreTask()
    {
        canInteract = true;
    }

    /// <summary>
    /// Runs each physics step to keep the prompt in line with player state: hidden while the player
    /// can't move, shown again once movement returns.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (!GameEntry.Player.controller.CanMove)
        {
            act?.gameObject.SetActive(false);
            return;
        }

        if (!canInteract)
        {
            return;
        }
        // For the current interact, entry is re-reported only when its prompt was hidden.
        // Otherwise entry is reported every step, so the chapter can hand focus to this item.
        if (GameEntry.Chapters.curChapters.IsCurInteract(this))
        {
            if (act != null && !act.gameObject.activeSelf)
            {
                act.gameObject.SetActive(true);
                GameEntry.Chapters.curChapters.OnInteractEnter(this);
            }
        }
        else
        {
            act?.gameObject.SetActive(true);
            GameEntry.Chapters.curChapters.OnInteractEnter(this);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Unlike OnTriggerStay2D, entry ignores a missing controller or an uncontrolled player
        // rather than hiding the prompt.
        if (GameEntry.Player.controller == null)
        {
            return;
        }

        if (!canInteract || !GameEntry.Player.controller.IsController)
        {
            return;
        }
        act?.gameObject.SetActive(true);
        GameEntry.Chapters.curChapters.OnInteractEnter(this);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (!canInteract)
        {
            return;
        }
        act?.gameObject.SetActive(false);
        GameEntry.Chapters.curChapters.OnInteractExit(this);
    }

    public override void OnAct()
    {
        if (GameEntry.Player.controller == null)
        {
            return;
        }

        act?.gameObject.SetActive(false);
        StartCoroutine(GameEntry.Player.controller.MoveToPos(transform.position,
            pos ? pos.position : transform.position,
            () =>
            {
                // roleID "cat" with startPart "2" runs flow "cat_2"; an empty startPart runs just
                // "cat".
                string sID = roleID + (startPart != "" ? "_" + startPart : "");
                GameEntry.Chapters.curChapters.flowchart.DoFlow(sID);
            }, true, true));
    }
}
