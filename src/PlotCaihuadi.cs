/*
 * Stages a scene as a chain of dialogue steps. OnPlot places the player, the girl and the dog,
 * fades the UI shadow out and walks everyone in, then starts the FingerGuessGame coroutine. Each
 * step starts a flowchart block, stores a follow-up in plotComplete, sets isPlot and waits until
 * it is cleared, either by that follow-up or by FingerGuessComplete when a finger-guess round
 * ends. At the end the player walks rightward under control while DogMove keeps the dog close and
 * BonusScene turns left input into extra dialogues.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Cinemachine;
using UnityEngine.UI;

public class PlotCaihuadi : ScenePlot
{
    public ExitInteract exit;
    public SpriteRenderer shadow;
    public FingerGuessGame game;
    //运镜
    CinemachineVirtualCamera cm;
    //主角
    PlayerController controller;
    //莉莉
    RoleController girl;
    DogComonpent dogComonpent;

    /// <summary>
    /// 点位
    /// </summary>
    public List<Transform> points;

    /// <summary>
    /// 剧情控制点
    /// </summary>
    public Transform path;

    public Animator twobirds;

    /// <summary>
    /// Gate for FingerGuessGame's wait loops; a step advances only once this is false again.
    /// </summary>
    private bool isPlot;

    public Transform plotDialo;

    /// <summary>
    /// Result of the last round, read by OnShowAnim to pick the hand pose.
    /// </summary>
    private FingerGuessType guessType;

    /// <summary>
    /// Units per second that the path target moves right during the pan after block 106.
    /// </summary>
    public float speed;

    private float bonus = 1f;

    private float bonusTime;

    private bool isBonus;

    /// <summary>
    /// Follow-up for the current step; some follow-ups replace it themselves, so each
    /// OnPlotComplete call runs whatever is stored at that moment.
    /// </summary>
    private System.Action plotComplete;

    private bool isfollow;


    /// <summary>
    /// Clearing isfollow ends the DogMove loop; the null check covers a disable before OnPlot has
    /// set dogComonpent.
    /// </summary>
    private void OnDisable()
    {
        isfollow = false;
        StopCoroutine(DogMove());
        StopCoroutine(BonusScene());
        dogComonpent?.StopMove();
    }

    public override void OnPlot()
    {
        exit.onExit = SetPlotPoint;
        GameEntry.Sound.StopBGM();

        cm = GameEntry.CM.cm;

        dogComonpent = GameEntry.Dog;
        dogComonpent.SetActive(true);
        dogComonpent.dog.localScale = Vector3.one;
        dogComonpent.dog.localPosition = new Vector3(-7.5f, -1f, 0f);

        girl = GameEntry.Chapters.curChapters.GetRoleController(RoleID.lili);

        GameEntry.CM.transposer = cm.GetCinemachineComponent<CinemachineFramingTransposer>();

        controller = GameEntry.Player.controller;
        controller.CanController(false);
        controller.transform.localPosition = new Vector3(-6.5f, -0.815f, 0f);
        controller.transform.localScale = new Vector3(1f, 1f, 1f);
        controller.rb2d.constraints = RigidbodyConstraints2D.FreezeRotation;
        girl.HideShow(true);
        girl.SetPos(new Vector3(-6f, -0.75f, 0), false);

        // Nothing moves until the shadow has faded out (1 s delay plus 1 s fade); only the
        // player's arrival at points[0] starts the game sequence.
        UIGame.inst.Shadow.DOFade(0, 1f).SetEase(Ease.Linear).SetDelay(1f).OnComplete(() =>
        {
            StartCoroutine(girl.MoveToPos(0.5f, new Vector3(-5.5f, 0f, 0f)));
            StartCoroutine(controller.MoveToPos(points[0].localPosition, points[0].localPosition, () =>
            {
                girl.OnTurn();
                StartCoroutine(FingerGuessGame());
            }));
            dogComonpent.MoveToPos(0.5f, new Vector3(-6.5f, -1.35f, 0f));
        });
    }

    /// <summary>
    /// 猜拳
    /// </summary>
    /// <returns></returns>
    IEnumerator FingerGuessGame()
    {
        yield return new WaitForSeconds(0.5f);
        // Block 101's follow-up poses the hands and starts a round, so in this step isPlot is
        // cleared by FingerGuessComplete, not by the follow-up.
        GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("101");
        game.onComplete = FingerGuessComplete;
        plotComplete = () =>
        {
            OnShowHand();
            game.OnInit();
            GameEntry.Sound.PlayBGM("2");
            dogComonpent.SetAnimBool("down", true);
        };
        isPlot = true;
        while (isPlot) { yield return null; }
        yield return new WaitForSeconds(1f);
        GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("102");
        isPlot = true;
        // The follow-up nests: after the walk to points[1] it starts block 103 and replaces
        // plotComplete, so the next OnPlotComplete turns the player and releases the wait.
        plotComplete = () =>
        {
            StartCoroutine(DelayRun(2f, () =>
            {
                girl.OnTurn();
            }));
            GameEntry.CM.SetTrackedOffset(points[1].localPosition.z, 3f);
            StartCoroutine(DelayRun(1f, controller.MoveToPos(points[1].localPosition, points[1].localPosition, () =>
            {
                GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("103");
                plotComplete = () =>
                {
                    GameEntry.Player.controller.OnTurn();
                    isPlot = false;
                };
            })));
        };
        while (isPlot) { yield return null; }

        yield return new WaitForSeconds(2);

        twobirds.SetTrigger("fall");


        GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("104");
        plotComplete = () =>
        {
            OnShowHand();
            game.OnInit();
        };
        isPlot = true;
        while (isPlot) { yield return null; }

        GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("105");

        yield return new WaitForSeconds(0.2f);


        // The girl's walk to points[2] clears isPlot when she arrives, after both characters have
        // turned.
        isPlot = true;
        plotComplete = () =>
        {
            StartCoroutine(DelayRun(1, () =>
            {
                GameEntry.CM.SetTrackedOffset(points[2].localPosition.z, 3f);
            }));
            StartCoroutine(DelayRun(1f, girl.MoveToPos(0.5f, points[2].localPosition, () =>
            {
                girl.OnTurn();
                GameEntry.Player.controller.OnTurn();
                isPlot = false;
            })));
        };
        while (isPlot) { yield return null; }

        yield return new WaitForSeconds(2f);
        // The camera switches to a separate target placed on the player, so the view can pan
        // without moving anyone.
        path.localPosition = GameEntry.Player.player.localPosition;
        GameEntry.CM.SetFollow(path);
        GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("106");
        plotComplete = () =>
        {
            OnShowHand();
            game.OnInit();
        };
        isPlot = true;
        while (isPlot) { yield return null; }

        // Pans right until the squared distance to the girl is at most 0.02, about 0.14 units; at
        // speed 2 and 60 fps each frame adds about 0.033.
        while ((path.localPosition - girl.npc.localPosition).sqrMagnitude > 0.02)
        {
            path.localPosition += Vector3.right * speed * Time.deltaTime;

            yield return null;
        }
        yield return new WaitForSeconds(0.2f);
        GameEntry.CM.SetFollow(girl.npc);
        // Two timelines run together: the walk to points[3], which releases the wait on arrival,
        // and timers that set a happy walk at speed 0.75 after 2 s and an unwell walk at 0.4 two
        // seconds later, stopping the music.
        GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("107");
        isPlot = true;
        plotComplete = () =>
        {
            StartCoroutine(girl.MoveToPos(0.5f, points[3].localPosition, () =>
            {
                girl.SetTrigger("unwellsquat");
                isPlot = false;
            }));

            StartCoroutine(DelayRun(2f, () =>
            {
                girl.SetBoolTrue("walkhappy");
                girl.moveSpeed = 0.75f;
                StartCoroutine(DelayRun(2f, () =>
                {
                    girl.SetBoolFalse("walkhappy");
                    girl.moveSpeed = 0.4f;
                    girl.SetBoolTrue("unwell");
                    GameEntry.Sound.StopBGM();
                }));
            }));
        };
        isPlot = true;
        while (isPlot) { yield return null; }
        yield return new WaitForSeconds(2f);
        shadow.DOFade(1, 2f).SetEase(Ease.Linear).SetDelay(0.5f);
        // The shadow fade-in and the walk to points[4] start together; block 108's follow-up hides
        // the girl, fades the shadow out and only then returns control, limited to moving right,
        // and starts DogMove and BonusScene.
        StartCoroutine(controller.MoveToPos(points[4].localPosition, points[4].localPosition, () =>
        {
            GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("108");
            dogComonpent.SetAnimBool("down", false);
            GameEntry.CM.SetFollow(GameEntry.Player.player);
            plotComplete = () =>
            {
                dogComonpent.dog.localPosition = new Vector3(0, -1, 0);
                girl.SetBoolFalse("unwell");
                GameEntry.Player.controller.SetAnimBool("plot", true);
                GameEntry.Player.controller.SetAnimBool("lili", true);
                girl.HideShow(false);
                shadow.DOFade(0, 2f).SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(() =>
                {
                    isfollow = true;
                    GameEntry.Sound.PlayBGM("1");
                    StartCoroutine(DogMove());
                    controller.CanController(true);
                    controller.walkOrRun = 0.1f;
                    controller.LimitController(ControllerType.onlyRight);
                    StartCoroutine(BonusScene());
                });
            };
        }, true, false));
    }

    public void PlayerTurn()
    {
        controller.OnTurn();
    }

    /// <summary>
    /// Restores right-only control and clears isBonus so BonusScene reads input again.
    /// </summary>
    public void OnBonusSceneComplete()
    {
        controller.CanController(true);
        controller.LimitController(ControllerType.onlyRight);
        isBonus = false;
    }

    /// <summary>
    /// While no bonus dialogue is open, a negative stick axis or a Left Arrow press freezes
    /// control, moves plotDialo to the player's x and plays the next block: num 1 gives "1001", and
    /// after "1004" the increment to 5 passes total and the coroutine ends.
    /// </summary>
    IEnumerator BonusScene()
    {
        float moveX = 0;
        int num = 1;
        int total = 4;
        while (true)
        {
            if (!isBonus)
            {
                if (GameEntry.inst.isJoystick)
                {
                    // With a joystick the axis is read every tick, so moveX follows the stick;
                    // with a keyboard one press gives -1, cleared once its dialogue has started.
                    moveX = ETCInput.GetAxis("Horizontal");
                }
                else if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    moveX = -1;
                }

                if (moveX < 0)
                {
                    moveX = 0;
                    isBonus = true;
                    controller.CanController(false);
                    plotDialo.SetLocalPositionX(controller.transform.localPosition.x);
                    GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer(string.Format("100{0}", num));
                    if (++num > total)
                        yield break;
                }

                bonusTime += Time.fixedDeltaTime;
            }

            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Set as game.onComplete; stores the result and releases the waiting step.
    /// </summary>
    public void FingerGuessComplete(FingerGuessType _guessType)
    {
        guessType = _guessType;
        isPlot = false;
    }

    /// <summary>
    /// 展示猜拳动作之前
    /// </summary>
    public void OnShowHand()
    {
        controller.SetAnimBool("plot", true);
        controller.SetAnimBool("fingerGuess", true);
        girl.SetBoolTrue("fingerGuess");
    }

    /// <summary>
    /// After 1 s both animators get the result as a float; the first plotCompleteAction call clears
    /// the poses a second later, resetting fingerGuessType to -1, and installs an action that sets
    /// the flowchart's fingerGuess flag.
    /// </summary>
    public void OnShowAnim()
    {
        StartCoroutine(DelayRun(1f, () =>
        {
            controller.SetAnimFloat("fingerGuessType", (int)guessType);
            girl.SetAnimFloat("fingerGuessType", (int)guessType);
        }));

        controller.plotCompleteAction = () =>
        {
            StartCoroutine(DelayRun(1f, () =>
            {
                controller.SetAnimBool("plot", false);
                controller.SetAnimBool("fingerGuess", false);
                girl.SetBoolFalse("fingerGuess");
                girl.SetAnimFloat("fingerGuessType", -1f);
                controller.SetAnimFloat("fingerGuessType", -1f);
                controller.plotCompleteAction = () =>
                {
                    GameEntry.Chapters.curChapters.flowchart.SetBoolVar("fingerGuess", true);
                };
            }));
        };
    }

    public void OnPlotComplete()
    {
        if (plotComplete != null)
            plotComplete();
    }

    /// <summary>
    /// Each frame the dog is sent toward the player while their horizontal gap exceeds 0.5 units,
    /// and stopped otherwise.
    /// </summary>
    IEnumerator DogMove()
    {
        while (isfollow)
        {
            yield return null;
            if (Mathf.Abs(dogComonpent.dog.localPosition.x - controller.transform.localPosition.x) > 0.5f)
            {
                dogComonpent.MoveToPos(0.49f, controller.transform.localPosition);
            }
            else
            {
                dogComonpent.StopMove();
            }
        }
    }
}
