/*
 * Moves the player character from keyboard or joystick input and from scripted moves. Update runs
 * ComputeVelocity and DeepIdle only while controllerType is not none. ComputeVelocity turns input
 * into a direction, stops at Border colliders, starts facing turns, and sets velocity and
 * footsteps. A turn sets state to turn; TurnTo returns it to run or idle 0.2 seconds later.
 * AutoMove takes control away, turns, walks to a target x and can face a point before invoking its
 * callback. When the dialog appears or hides, OnTalk switches the talk state.
 */
using System;
using System.Collections;
using Fungus;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public ControllerType controllerType;
    public PlayerState state;
    public Rigidbody2D rb2d;
    CapsuleCollider2D coll2d;
    Animator animator;
    SayDialogController sayDialog;
    SpriteRenderer sr;
    public Transform shadow;
    void Awake()
    {
        animator = GetComponent<Animator>();
        rb2d = GetComponent<Rigidbody2D>();
        coll2d = GetComponent<CapsuleCollider2D>();
        sr = GetComponent<SpriteRenderer>();
        sayDialog = transform.Find("SayDialog").GetComponent<SayDialogController>();
        // Appearing and hiding of the dialog now drives OnTalk.
        sayDialog.sayDialogs.OnAppear = OnTalk;
        shadow = transform.Find("shadow");
        talk = sayDialog.transform.Find("tips/talk");
        think = sayDialog.transform.Find("tips/think");
    }

    public bool CanMove
    {
        // Same test as IsController.
        get { return controllerType != ControllerType.none; }
    }

    #region 动画

    public void SetAnimFloat(string key, float var)
    {
        animator.SetFloat(key, var);
    }

    public void SetAnimBool(string key, bool flag)
    {
        animator.SetBool(key, flag);
    }

    public void SetAnimTrigger(string key)
    {
        animator.SetTrigger(key);
    }


    public void ChangeAnim(string key)
    {
        animator.SetBool(key, true);
    }

    Transform talk;
    Transform think;
    /// <summary>
    /// While thinking, an appearing dialog only swaps the tip icons and the state stays think.
    /// Otherwise true enters talk, and false returns to idle, including from think.
    /// </summary>
    public void OnTalk(bool _flag)
    {
        if (_flag && state == PlayerState.think)
        {
            think.gameObject.SetActive(true);
            talk.gameObject.SetActive(false);
        }
        else
        {
            state = _flag ? PlayerState.talk : PlayerState.idle;
            if (_flag)
            {
                talk.gameObject.SetActive(true);
                think.gameObject.SetActive(false);
                animator.SetBool("idle", false);
                animator.SetTrigger("talk");
            }
            else
            {
                animator.ResetTrigger("talk");
                animator.SetBool("idle", true);
            }
        }
    }

    #endregion

    public float moveX;
    /// <summary>
    /// Seconds of continuous idle before a deep-idle animation plays.
    /// </summary>
    float deepIdleCD = 8f;
    bool deepIdle;
    float deepIdleTime;
    void Update()
    {
        if (controllerType != ControllerType.none)
        {
            ComputeVelocity();
            DeepIdle();
        }
    }

    public void FreezeY(bool flag)
    {
        rb2d.constraints = RigidbodyConstraints2D.FreezeRotation | (flag ? RigidbodyConstraints2D.FreezePositionY : RigidbodyConstraints2D.None);
    }

    public void ShowShadow()
    {
        ShowHideShadow(true);
    }

    public void HideShadow()
    {
        ShowHideShadow(false);
    }
    public void ShowHideShadow(bool flag)
    {
        shadow.gameObject.SetActive(flag);
    }

    public bool IsController
    {
        get { return controllerType != ControllerType.none; }
    }

    public void CanController(bool flag)
    {
        controllerType = flag ? ControllerType.playerCanMove : ControllerType.none;
    }

    public void LimitController(ControllerType _type)
    {
        controllerType = _type;
    }

    public Action plotCompleteAction;
    public void PlotComplete()
    {
        plotCompleteAction?.Invoke();
    }

    public void DeepIdle()
    {
        if (GameEntry.Chapters == null)
        {
            return;
        }
        if (GameEntry.Chapters.curChapters.flowchart == null)
        {
            return;
        }

        // Time builds up only while no flowchart is running, deep idle is not playing and the
        // player is idle. Anything else resets it, and on the frame after a trigger this branch
        // clears deepIdle, so counting restarts from zero.
        if (!GameEntry.Chapters.curChapters.flowchart.isFlowing && !deepIdle && state == PlayerState.idle)
        {
            deepIdleTime += Time.deltaTime;
        }
        else
        {
            deepIdle = false;
            deepIdleTime = 0f;
        }


        if (deepIdleTime > deepIdleCD)
        {
            deepIdle = true;
            // A random blend between 0 and 1 picks which idle variant plays.
            animator.SetFloat("idleBlend", UnityEngine.Random.Range(0f, 1f));
            animator.SetTrigger("deepIdle");
            deepIdleTime = 0;
        }
    }

    public void OnDeepIdleEnd()
    {
        deepIdle = false;
    }

    /// <summary>
    /// Casts from the player's position in the move direction for half the collider width plus
    /// 0.05; a width of 0.6 gives a 0.35 ray. It returns false when there is no horizontal input.
    /// </summary>
    public bool BorderLimit()
    {
        if (moveX != 0)
        {
            return Physics2D.Raycast(transform.position, moveX > 0 ? Vector2.right : Vector2.left
                , coll2d.bounds.size.x / 2f + 0.05f, LayerMask.GetMask("Border"));
        }
        return false;
    }

    bool left;
    bool right;
    public void ComputeVelocity()
    {
        if (GameEntry.inst.isJoystick)
        {
            moveX = ETCInput.GetAxis("Horizontal");
            // The joystick axis is reduced to its sign, so any tilt means full speed.
            moveX = moveX > 0 ? 1 : moveX < 0 ? -1 : 0;
        }
        else
        {
            // The most recent arrow press wins. On release, the other arrow takes over if it is
            // still held.
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                left = true;
                right = false;
            }
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                left = false;
                right = true;
            }
            if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                left = false;
                right = Input.GetKey(KeyCode.RightArrow);
            }
            if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                right = false;
                left = Input.GetKey(KeyCode.LeftArrow);
            }
            if (left)
            {
                moveX = -1;
            }
            else if (right)
            {
                moveX = 1;
            }
            else
            {
                moveX = 0;
            }
        }

        // During a turn or talk, input is read but not applied, and velocity is left as it is.
        if (state == PlayerState.turn || state == PlayerState.talk)
        {
            return;
        }


        if (moveX == 0 && state != PlayerState.turn && state != PlayerState.talk)
        {
            state = PlayerState.idle;
        }
        // At a border the player stops, but state is not changed.
        if (BorderLimit())
        {
            animator.SetBool("move", false);
            rb2d.velocity = Vector2.zero;
            return;
        }

        // onlyLeft and onlyRight zero out the blocked direction; playerCanMove lets both through.
        switch (controllerType)
        {
            case ControllerType.onlyLeft:
                if (moveX > 0)
                {
                    moveX = 0;
                }
                break;
            case ControllerType.onlyRight:
                if (moveX < 0)
                {
                    moveX = 0;
                }
                break;
        }
        if (moveX != 0)
        {
            // Input against the facing direction flips the sprite and enters turn instead of
            // moving this frame. Movement resumes once TurnTo resets state.
            if (moveX > 0.01f && transform.localScale.x == -1)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
                state = PlayerState.turn;
                animator.SetBool("turn", true);
                animator.SetFloat("turnRunWalk", walkOrRun);
                animator.SetBool("move", false);
                moveX = 0;
                rb2d.velocity = Vector2.zero;
                return;
            }
            else if (moveX < -0.01f && transform.localScale.x == 1)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
                state = PlayerState.turn;
                animator.SetBool("turn", true);
                animator.SetFloat("turnRunWalk", walkOrRun);
                animator.SetBool("move", false);
                moveX = 0;
                rb2d.velocity = Vector2.zero;
                return;
            }


            state = PlayerState.run;
            animator.SetFloat("runWalk", walkOrRun);
        }
        if (moveX != 0)
        {
            // walkOrRun above 0.5 picks the run clip.
            GameEntry.Player.PlayFootSteps(walkOrRun > 0.5);
        }
        else
        {
            GameEntry.Player.StopFootSteps();
        }
        animator.SetBool("move", moveX != 0);
        // Run speed is 1.5 and walk speed 0.5, and vertical velocity is kept: walkOrRun 1 with
        // moveX -1 gives an x velocity of -1.5.
        rb2d.velocity = new Vector2(walkOrRun > 0.5f ? moveX * 1.5f : moveX * 0.5f, rb2d.velocity.y);
    }

    /// <summary>
    /// Above 0.5 means run. The value is also sent to the animator as runWalk and turnRunWalk.
    /// </summary>
    public float walkOrRun = 1f;
    public void OnTurn()
    {
        transform.localScale = new Vector3(-transform.localScale.x, 1f, 1f);
        state = PlayerState.turn;
        animator.SetBool("turn", true);
        animator.SetFloat("turnRunWalk", walkOrRun);
        animator.SetBool("move", false);
    }


    /// <summary>
    /// Clears the animator's turn flag; 0.2 seconds later DelayTurn moves state out of turn. The
    /// waits in AutoMove depend on this returning state to idle.
    /// </summary>
    public void TurnTo()
    {
        animator.SetBool("turn", false);
        StartCoroutine(DelayTurn());
    }

    IEnumerator DelayTurn()
    {
        yield return new WaitForSeconds(0.2f);
        // The state becomes run if the player has control and an arrow key is held, otherwise
        // idle, which lets a scripted move go on; joystick input is not checked here.
        state = CanMove && (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow)) ? PlayerState.run : PlayerState.idle;
    }


    /// <summary>
    /// Coroutine; callers must start it or yield on it.
    /// </summary>
    public IEnumerator MoveToPos(Vector3 pos, Vector3 targ, Action callBack, bool isFace = true, bool isWalk = true)
    {
        yield return AutoMove(pos, targ, callBack, isFace, isWalk);
    }

    IEnumerator AutoMove(Vector3 pos, Vector3 targ, Action callBack, bool isFace, bool isWalk = true)
    {
        yield return new WaitForSeconds(0.1f);
        // Control is taken away for the whole move and is not restored here.
        controllerType = ControllerType.none;
        state = PlayerState.idle;
        // Direction comes from the start position: at x=2 heading for x=5, moveX is 1.
        moveX = transform.position.x > targ.x ? -1 : 1;
        if (transform.position.x > targ.x && transform.localScale.x == 1f)
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
            state = PlayerState.turn;
            animator.SetBool("turn", true);
            animator.SetFloat("turnRunWalk", isWalk ? 0.1f : 1f);
            animator.SetBool("move", false);
        }
        else if (transform.position.x < targ.x && transform.localScale.x == -1f)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
            state = PlayerState.turn;
            animator.SetBool("turn", true);
            animator.SetFloat("turnRunWalk", isWalk ? 0.1f : 1f);
            animator.SetBool("move", false);
        }
        // Waits for TurnTo's delayed reset. If no turn started, state is already idle and this
        // passes at once.
        while (state != PlayerState.idle)
        {
            yield return null;
        }
        GameEntry.Player.PlayFootSteps(false);
        animator.SetBool("move", true);
        state = PlayerState.run;
        if (Mathf.Abs(transform.position.x - targ.x) > 0.05f)
        {
            animator.SetFloat("runWalk", isWalk ? 0.1f : 1f);
        }
        // Vertical velocity is zeroed every frame. The loop ends within 0.05 units of the target,
        // then x is snapped onto it.
        while (Mathf.Abs(transform.position.x - targ.x) > 0.05f)
        {
            rb2d.velocity = new Vector2(moveX * (isWalk ? 0.5f : 1.5f), 0f);
            yield return null;
        }

        transform.SetLocalPositionX(targ.x);
        rb2d.velocity = Vector2.zero;
        state = PlayerState.idle;
        animator.SetBool("move", false);
        GameEntry.Player.StopFootSteps();
        // After arriving, turns to face pos and waits again for the turn to finish before the
        // callback.
        if (isFace)
        {
            if (transform.position.x > pos.x && transform.localScale.x == 1f)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
                state = PlayerState.turn;
                animator.SetBool("turn", true);
                animator.SetFloat("turnRunWalk", isWalk ? 0.1f : 1f);
            }
            else if (transform.position.x < pos.x && transform.localScale.x == -1f)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
                state = PlayerState.turn;
                animator.SetBool("turn", true);
                animator.SetFloat("turnRunWalk", isWalk ? 0.1f : 1f);
            }
            while (state != PlayerState.idle)
            {
                yield return null;
            }
        }
        // moveX is cleared so the next input read starts from rest.
        moveX = 0;
        callBack?.Invoke();
    }


    public void ClearKey()
    {
        // Resets the sprite tint to white.
        sr.color = Color.white;
    }


}

/// <summary>
/// Which input directions move the player: none blocks all input, while onlyLeft and onlyRight each
/// let one direction through.
/// </summary>
public enum ControllerType
{
    none,
    playerCanMove,
    onlyLeft,
    onlyRight,
}

public enum PlayerState
{
    idle,
    run,
    turn,
    talk,
    think,
}
