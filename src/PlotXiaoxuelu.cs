/*
 * Stages the old primary school scene with lili, muxi, the dog and the player. OnPlot positions
 * everyone and has the camera follow the dog. After the shadow fades in and out, flowchart block
 * "04" opens one second later. The single plotComplete delegate acts as a step pointer:
 * OnPlotComplete invokes it, and each step reassigns it to the next. This chains blocks "05" to
 * "08" with walks, touches and turns between them. The last step runs GirlDogMove, which sends
 * girl and dog right and hands control back.
 */
using Cinemachine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


//小学旧址汪呜剧情
public class PlotXiaoxuelu : ScenePlot
{
    public ExitInteract exit;
    public Transform plot;
    public Transform bicycle;
    private PlayerController controller;
    private DogComonpent dogComonpent;

    private RoleController girl;
    private RoleController muxi;
    /// <summary>
    /// Held so OnDisable can stop the girl's walk coroutine; null until GirlDogMove runs.
    /// </summary>
    private System.Collections.IEnumerator girlMove;
    /// <summary>
    /// The current step. It starts null, so OnPlotComplete does nothing until the shadow fade-out
    /// completes.
    /// </summary>
    private System.Action plotComplete;

    private void OnDisable()
    {
        dogComonpent?.StopMove();
        // Releases the Y freeze GirlDogMove applies, in case the object is disabled mid-walk.
        girl?.FreezeY(false);
        if (girlMove != null)
            StopCoroutine(girlMove);
        girl?.StopMove();
    }
    public override void OnPlot()
    {
        exit.onExit = SetPlotPoint;
        GameEntry.Sound.PlayBGM("1");
        girl = GameEntry.Chapters.curChapters.GetRoleController(RoleID.lili);
        muxi = GameEntry.Chapters.curChapters.GetRoleController(RoleID.muxi);
        girl.HideShow(true);
        muxi.HideShow(true);
        muxi.SetPos(new Vector3(2.2f, -1.10f, 0), true);
        girl.SetPos(new Vector3(0.8f, -1.32f, 0), true);

        dogComonpent = GameEntry.Dog;
        dogComonpent.SetActive(true);
        dogComonpent.dog.localScale = Vector3.one;
        dogComonpent.dog.localPosition = new Vector3(-7.2f, -1.57f, 0);
        controller = GameEntry.Player.controller;
        controller.CanController(false);
        GameEntry.CM.SetFollow(dogComonpent.dog);
        controller.transform.localPosition = new Vector3(-7.8f, -1.27f, 0);
        controller.transform.localScale = new Vector3(1, 1, 1);
        controller.rb2d.constraints = RigidbodyConstraints2D.FreezeRotation;
        UIGame.inst.Shadow.DOFade(1, 1).SetEase(Ease.Linear).OnComplete(() =>
        {
            UIGame.inst.Shadow.DOFade(0, 1).SetDelay(1).SetEase(Ease.Linear).OnComplete(() =>
            {
                StartCoroutine(DelayRun(1.0f, () =>
                {
                    GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("04");
                }));
                // Step one only triggers the bark.
                plotComplete = () =>
                {
                    dogComonpent.SetAnimTrigger("bark");
                    plotComplete = () =>
                    {
                        // Clearing the dog's event means this step can run from it only once.
                        dogComonpent.dogEvent.PlotComplete = null;
                        StartCoroutine(DelayRun(1.0f, () =>
                        {
                            // The dog walks to x 0.3 at speed 0.8. On arrival, the plot transform
                            // is moved onto the dog and the camera follows it. The dog sits at 0.2
                            // s and block "05" opens at 0.7 s.
                            dogComonpent.MoveToPos(0.8f, new Vector3(0.3f, -1.57f, 0), () =>
                            {
                                plot.localPosition = dogComonpent.dog.localPosition;
                                GameEntry.CM.SetFollow(plot);
                                StartCoroutine(DelayRun(0.2f, () =>
                                {
                                    dogComonpent.SetAnimBool("sit", true);
                                }));
                                StartCoroutine(DelayRun(0.7f, () =>
                                {
                                    GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("05");
                                    plotComplete = () =>
                                    {
                                        // The girl walks to x 0.68 and starts touching. Three
                                        // seconds later the player is placed at x -2.5 and walks
                                        // to x -0.15, where touching stops and block "06" opens.
                                        StartCoroutine(girl.MoveToPos(0.5f, new Vector3(0.68f, -1.32f, 0), () =>
                                        {
                                            girl.SetBoolTrue("touch");
                                            StartCoroutine(DelayRun(3.0f, () =>
                                            {
                                                controller.transform.localPosition = new Vector3(-2.5f, -1.4f, 0);
                                                StartCoroutine(controller.MoveToPos(new Vector3(-0.15f, -1.4f, 0), new Vector3(-0.15f, -1.4f, 0), () =>
                                                {
                                                    girl.SetBoolFalse("touch");
                                                    GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("06");
                                                    plotComplete = () =>
                                                    {
                                                        girl.SetBoolTrue("touch");
                                                        // The camera target slides to x 1.8 over five
                                                        // seconds. The player starts walking there after one
                                                        // second, and block "07" opens on arrival.
                                                        plot.DOLocalMoveX(1.8f, 5f).SetEase(Ease.Linear);
                                                        StartCoroutine(DelayRun(1.0f, controller.MoveToPos(new Vector3(1.8f, -1.4f, 0), new Vector3(1.8f, -1.4f, 0), () =>
                                                        {
                                                            GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("07");
                                                            plotComplete = () =>
                                                            {
                                                                // muxi walks to (1.1, -1.1), faces the player, the
                                                                // player turns, and block "08" opens 1.5 s later.
                                                                StartCoroutine(muxi.MoveToPos(0.5f, new Vector3(1.1f, -1.1f, 0), () =>
                                                                {
                                                                    muxi.SetTrigger("face");
                                                                    controller.OnTurn();
                                                                    StartCoroutine(DelayRun(1.5f, () =>
                                                                    {
                                                                        GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("08");
                                                                        plotComplete = () =>
                                                                        {
                                                                            StartCoroutine(GirlDogMove());
                                                                        };
                                                                    }));
                                                                }));
                                                            };
                                                        },true, true)));
                                                    };
                                                }, true, true));
                                            }));
                                        }));
                                    };
                                }));
                            });//小狗往左路走
                            // One second after the walk starts, the dog switches to running with
                            // ChangeSpeed 1.3. After 3.5 s it goes back to walking at 0.8.
                            StartCoroutine(DelayRun(1.0f, () =>
                            {
                                dogComonpent.SetRunWalk(true);
                                dogComonpent.ChangeSpeed(1.3f);
                                StartCoroutine(DelayRun(3.5f, () =>
                                {
                                    dogComonpent.SetRunWalk(false);
                                    dogComonpent.ChangeSpeed(0.8f);
                                }));
                            }));
                        }));
                    };
                    // Stores step two, the value plotComplete holds at this point, on the dog's
                    // event.
                    dogComonpent.dogEvent.PlotComplete = plotComplete;
                };
            });
        });
    }
    /// <summary>
    /// Shows the bicycle at x 5 and slides it left 6.4 units to x -1.4 over seven seconds at linear
    /// ease, then hides it.
    /// </summary>
    public void OnBicycle()
    {
        bicycle.gameObject.SetActive(true);
        bicycle.localPosition = new Vector3(5, -1.86f, 0);
        bicycle.DOLocalMoveX(-1.4f, 7).SetEase(Ease.Linear).OnComplete(() =>
        {
            bicycle.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// The camera returns to the player. The girl walks right with Y frozen, then turns and
    /// unfreezes on arrival. The dog stands, waits one second, walks to x 7.3 and turns. Control
    /// returns one second after that.
    /// </summary>
    IEnumerator GirlDogMove()
    {
        GameEntry.CM.SetFollow(GameEntry.Player.player);
        girl.FreezeY(true);
        girlMove = girl.MoveToPos(0.5f, new Vector3(7.8f, -1.32f, 0), () =>
        {
            girl.OnTurn();
            girl.FreezeY(false);
        });
        StartCoroutine(girlMove);
        dogComonpent.SetAnimBool("sit", false);
        yield return new WaitForSeconds(1.0f);
        dogComonpent.MoveToPos(0.5f, new Vector3(7.3f, -1.57f, 0), () =>
        {
            dogComonpent.OnTurn();
        });//人物向右走
        yield return new WaitForSeconds(1.0f);
        controller.walkOrRun = 1.0f;
        controller.CanController(true);
    }

    /// <summary>
    /// Runs whichever step is current; a null step does nothing.
    /// </summary>
    public void OnPlotComplete()
    {
        plotComplete?.Invoke();
    }

    public void OnDogBark()
    {
        dogComonpent.SetAnimTrigger("bark");
    }
}
