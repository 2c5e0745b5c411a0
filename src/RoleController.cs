/*
 * Drives one NPC: it finds the "role" and "item" children, animates talking and turning, and walks
 * along x with its Rigidbody2D. Readiness to talk is held in isready, which RoleEvent animation
 * events and InteractComplete set, and which RoleCollider reads and clears. Visibility follows the
 * scene the role belongs to, through HideShow. Also declares the role ids and the weighted random
 * lines.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoleController : MonoBehaviour
{
    //NPC
    [HideInInspector]
    public Transform npc;
    [HideInInspector]
    public Transform item;
    //初始位置
    public Vector3 basePos;
    public bool isShow;
    //角色编号
    public RoleID role;
    //默认场景
    public Constant.Scene scene;
    //对话框
    public SayDialogController sayDialog;
    //交互
    public List<RandomSay> says;

    private Fungus.Character character;
    private Animator animator;
    private Rigidbody2D rb2d;
    //第一次交互
    public bool isFirst = true;
    public bool canInteract = true;
    private RoleEvent roleEvent;
    public bool isready = true;
    [HideInInspector]
    public float moveSpeed;

    public string keyInteract;
    [HideInInspector]
    public bool istalk;

    private void Awake()
    {
        npc = transform.Find("role");
        item = transform.Find("item");
        character = npc.GetComponent<Fungus.Character>();
        animator = npc.GetComponent<Animator>();
        roleEvent = npc.GetComponent<RoleEvent>();
        rb2d = npc.GetComponent<Rigidbody2D>();
        // The dialog's appear and disappear signal drives the talk and idle animation.
        sayDialog.sayDialogs.OnAppear = OnTalk;
        npc.localPosition = basePos;

        // The animation event callbacks are only wired when the role object has a RoleEvent.
        if (roleEvent)
        {
            roleEvent.ReadyInteract = ReadyInteract;
            roleEvent.DelayInteract = DelayInteract;
            roleEvent.Stop = Stop;
            roleEvent.TalkComplete = TalkComplete;
        }
    }

    public void ReadyInteract()
    {
        isready = true;
    }

    public void DelayInteract()
    {
        isready = false;
    }

    public void Stop()
    {
        animator.speed = 0;
    }

    public void TalkComplete()
    {
        SetBoolTrue("idle");
    }

    public void Resume()
    {
        animator.speed = 1;
    }

    public void SetAnimFloat(string key, float f)
    {
        animator.SetFloat(key, f);
    }

    public void InteractComplete()
    {
        istalk = false;
        // With a keyInteract loop, setting its bool sends the animator back to that loop, and
        // isready is left for a ReadyInteract event to raise. Without one, the NPC is ready again
        // at once.
        if (keyInteract != "")
        {
            animator.SetBool(keyInteract, true);
        }
        else
        {
            isready = true;
        }
    }

    public void OnTurn()
    {
        // Mirrors the current facing and also resets y and z scale to 1.
        npc.localScale = new Vector3(-npc.localScale.x, 1f, 1f);
        animator.SetTrigger("turn");
    }

    public IEnumerator TurnTo()
    {
        // Waits until the current state on layer 0 has played through once, with normalizedTime at
        // 1 or more.
        while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
        {
            yield return null;
        }
    }

    public void FreezeY(bool flag)
    {
        rb2d.constraints = RigidbodyConstraints2D.FreezeRotation | (flag ? RigidbodyConstraints2D.FreezePositionY : RigidbodyConstraints2D.None);
    }

    public void SetPos(Vector3 _pos, bool isleft = true)
    {
        npc.localPosition = _pos;
        // A negative x scale means facing left; for example, SetPos(p) with the default faces
        // left.
        npc.localScale = new Vector3(isleft ? -1 : 1, 1, 1);
    }

    public void HideShow(bool _flag)
    {
        isShow = _flag;
        UtilsGameObject.SetActive(npc, isShow);
        if (item != null)
        {
            UtilsGameObject.SetActive(item, isShow);
        }
    }

    public void OnTalk(bool _flag)
    {
        if (_flag)
        {
            animator.SetBool("idle", false);
            animator.SetTrigger("talk");
        }
        else
        {
            animator.SetBool("idle", true);
            animator.ResetTrigger("talk");
        }
    }

    public void SetBoolTrue(string s)
    {
        animator.SetBool(s, true);
    }

    public void SetBoolFalse(string s)
    {
        animator.SetBool(s, false);
    }

    public void SetTrigger(string s)
    {
        animator.SetTrigger(s);
    }

    /// <summary>
    /// Each call starts its own 3-second timer, so the first timer to finish clears the flag.
    /// </summary>
    public void OnExcited()
    {
        animator.SetBool("excited", true);
        StartCoroutine(StopExcited());
    }

    IEnumerator StopExcited()
    {
        yield return new WaitForSeconds(3);
        animator.SetBool("excited", false);
    }

    public void StopMove()
    {
        rb2d.velocity = Vector2.zero;
        animator.SetBool("move", false);
    }

    /// <summary>
    /// Walks the NPC horizontally to targ.x at speed units per second. It turns first when facing
    /// away, then sets the move animation, and drives velocity each frame until within 0.05 units.
    /// It then snaps x, stops, and calls callBack.
    /// </summary>
    public IEnumerator MoveToPos(float speed, Vector3 targ, Action callBack = null)
    {
        yield return new WaitForSeconds(0.1f);
        moveSpeed = speed;
        // Facing is read only from an exact scale of 1 or -1; any other x scale skips the turn.
        if (npc.position.x > targ.x && npc.localScale.x == 1)
        {
            npc.localScale = new Vector3(-1, 1, 1);
            animator.SetTrigger("turn");
            yield return new WaitForSeconds(1);
        }
        else if (npc.position.x < targ.x && npc.localScale.x == -1)
        {
            npc.localScale = new Vector3(1, 1, 1);
            animator.SetTrigger("turn");
            yield return new WaitForSeconds(1);
        }
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("turn"))
        {
            yield return TurnTo();
        }
        animator.SetFloat("runWalk", 0.1f);
        animator.SetBool("move", true);
        // The direction is fixed once: an NPC at x 2 heading for -3 gets dir -1, and velocity
        // -moveSpeed until it arrives.
        float dir = npc.position.x > targ.x ? -1 : 1;
        while (Mathf.Abs(npc.position.x - targ.x) > 0.05f)
        {
            rb2d.velocity = new Vector2(dir * moveSpeed, 0);
            yield return null;
        }
        npc.position = new Vector3(targ.x, npc.position.y, npc.position.z);
        rb2d.velocity = Vector2.zero;
        animator.SetBool("move", false);
        callBack?.Invoke();
    }

}

public enum RoleID
{
    lili,
    muxi,
}

[Serializable]
public class RandomSay
{
    /// <summary>
    /// say is the flow suffix picked by RoleCollider; blend is the threshold compared against a
    /// roll of 0 to 100.
    /// </summary>
    public string say;
    public int blend;
}
