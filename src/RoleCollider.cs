/*
 * The talk trigger of an NPC, placed on a child of the NPC's "role" object. Player contact shows
 * the prompt and registers with the chapter. Acting walks the player to "pos", waits for the
 * role's animation to be ready, then picks a line and runs its Fungus flow.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
public class RoleCollider : Interact
{
    private RoleController controller;

    private Transform npc;
    private Transform act;
    private Transform pos;

    private void Awake()
    {
        type = InteractType.talk;
        // Relies on the hierarchy: the parent is the NPC, and its parent holds RoleController.
        controller = transform.parent.parent.GetComponent<RoleController>();
        npc = transform.parent;
        act = npc.Find("act");
        pos = npc.Find("pos");
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (!GameEntry.Player.controller.CanMove)
        {
            act.gameObject.SetActive(false);
            return;
        }

        // Only colliders on the "Player" layer count, so other bodies touching the NPC are
        // ignored.
        if (collision.gameObject.layer != LayerMask.NameToLayer("Player"))
        {
            return;
        }

        if (GameEntry.Chapters.curChapters.IsCurInteract(this))
        {
            if (!act.gameObject.activeSelf)
            {
                act.gameObject.SetActive(true);
                GameEntry.Chapters.curChapters.OnInteractEnter(this);
            }
        }
        else
        {
            if (!controller.canInteract)
            {
                return;
            }

            // After the first talk, a role with no random lines offers no prompt.
            if (!controller.isFirst && controller.says.Count == 0)
            {
                return;
            }

            act.gameObject.SetActive(true);
            GameEntry.Chapters.curChapters.OnInteractEnter(this);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!GameEntry.Player.controller.CanMove)
        {
            return;
        }

        if (collision.gameObject.layer != LayerMask.NameToLayer("Player"))
        {
            return;
        }

        if (!controller.canInteract)
        {
            return;
        }

        if (!controller.isFirst && controller.says.Count == 0)
        {
            return;
        }

        act.gameObject.SetActive(true);
        GameEntry.Chapters.curChapters.OnInteractEnter(this);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (!GameEntry.Player.controller.CanMove)
        {
            return;
        }

        if (!controller.canInteract)
        {
            return;
        }

        if (!controller.isFirst && controller.says.Count == 0)
        {
            return;
        }

        act.gameObject.SetActive(false);
        GameEntry.Chapters.curChapters.OnInteractExit(this);
    }

    public override void OnAct()
    {
        act.gameObject.SetActive(false);
        StartCoroutine(GameEntry.Player.controller.MoveToPos(transform.position,
            pos ? pos.position : transform.position,
            () =>
            {
                StartCoroutine(Act());
            }, true, true));
    }

    private IEnumerator Act()
    {
        // If the NPC is busy in a loop, clearing its keyInteract bool lets the animator leave it;
        // the coroutine then waits each frame until an animation event marks it ready.
        if (!controller.isready)
        {
            if (controller.keyInteract != "")
            {
                controller.SetBoolFalse(controller.keyInteract);
            }
            while (!controller.isready)
            {
                yield return null;
            }
        }

        // The first talk always uses "00". Later talks roll 0 to 100 and take the first line whose
        // blend is above the roll: with blends 50 and 101, a roll of 0 to 49 picks the first line
        // and 50 to 100 the second.
        string sID = "00";
        if (!controller.isFirst)
        {
            int random = UnityEngine.Random.Range(0, 101);
            for (int i = 0; i < controller.says.Count; i++)
            {
                // If no blend exceeds the roll, the id stays "00".
                if (controller.says[i].blend > random)
                {
                    sID = controller.says[i].say;
                    break;
                }
            }
        }
        else
        {
            controller.isFirst = false;
        }

        controller.istalk = true;
        // Clearing isready blocks another talk until InteractComplete or an animation event sets
        // it again.
        controller.isready = false;
        // The flow name uses the role's enum value, so muxi with line "00" runs "1_00".
        GameEntry.Chapters.curChapters.flowchart.DoFlow(string.Format("{0}_{1}", (int)controller.role, sID));
    }
}
