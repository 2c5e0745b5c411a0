/*
 * Plays a seated scene as a chain of callbacks: each flowchart block starts with a follow-up
 * stored in plotComplete, and OnPlotComplete runs it, which starts the next block and stores the
 * next follow-up. OnPlot walks the player to plotPos[0] with the dog trailing and the camera on
 * plotMove. That target is then tweened to plotPos[1] and plotPos[2] while the characters are
 * placed seated. Block 204's follow-up starts the monsters game, and its gameComplete callback,
 * GameComplete, continues with a passing boat and two more blocks before opening the end screen.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Cinemachine;
using UnityEngine.UI;

/// <summary>
/// 荷恩剧情
/// </summary>
public class PlotHean : ScenePlot
{
    public SpriteRenderer shadow;
    public MonstersGame game;
    /// <summary>
    /// Camera follow target moved by tweens, so the view pans apart from the characters.
    /// </summary>
    public Transform plotMove;
    public List<Transform> plotPos;

    public Transform boat;

    PlayerController controller;
    CinemachineVirtualCamera cm;
    RoleController girl;
    DogComonpent dogComonpent;
    private System.Action plotComplete;
    private bool isfollow;


    public override void OnPlot()
    {
        GameEntry.Sound.PlayBGM("1");
        cm = GameEntry.CM.cm;
        dogComonpent = GameEntry.Dog;
        dogComonpent.SetActive(true);
        dogComonpent.dog.localScale = Vector3.one;
        dogComonpent.dog.localPosition = new Vector3(-9f, -1.85f, 0f);
        isfollow = true;
        StartCoroutine(DogMove());
        girl = GameEntry.Chapters.curChapters.GetRoleController(RoleID.lili);

        controller = GameEntry.Player.controller;
        controller.CanController(false);
        controller.transform.localPosition = new Vector3(-8f, -1.6f, 0f);
        controller.transform.localScale = new Vector3(1f, 1f, 1f);
        controller.rb2d.constraints = RigidbodyConstraints2D.FreezeRotation;
        controller.SetAnimBool("plot", true);
        controller.SetAnimBool("lili", true);
        // The target starts where the player will stop, so the view waits there as he walks in.
        plotMove.localPosition = plotPos[0].localPosition;
        cm.Follow = plotMove;

        girl.HideShow(false);
        // The shadow fades in over 1 s, then out again after a 1 s pause, before the walk starts.
        UIGame.inst.Shadow.DOFade(1, 1f).SetEase(Ease.Linear).OnComplete(() =>
        {
            UIGame.inst.Shadow.DOFade(0, 1f).SetEase(Ease.Linear).SetDelay(1f).OnComplete(() =>
            {
                StartCoroutine(controller.MoveToPos(plotPos[0].localPosition, plotPos[0].localPosition, () =>
                {
                    GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("201");
                    plotComplete = () =>
                    {
                        // A 1 s delay, then a 7 s linear pan to plotPos[1]; when it ends, the
                        // player, the girl and the dog are placed directly in seated poses with Y
                        // frozen.
                        plotMove.DOLocalMove(plotPos[1].localPosition, 7f).SetEase(Ease.Linear).SetDelay(1).OnComplete(() =>
                        {
                            controller.FreezeY(true);
                            controller.transform.localPosition = new Vector3(4.79f, -1.572f, 0);
                            controller.SetAnimBool("turnHalf", false);
                            controller.SetAnimBool("sit", true);
                            controller.ShowHideShadow(false);
                            girl.HideShow(true);
                            girl.FreezeY(true);
                            girl.SetPos(new Vector3(5.2f, -1.513f), false);
                            girl.SetBoolTrue("sit");
                            // Following stops before the dog is placed on its seat spot.
                            isfollow = false;
                            dogComonpent.StopMove();
                            dogComonpent.dog.localPosition = new Vector3(5.6f, -1.795f, 0f);
                            dogComonpent.ChangeShadow(new Vector3(0.9f, 1f, 0f));
                            dogComonpent.SetAnimBool("back", true);
                            GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("202");
                            plotComplete = () =>
                            {
                                plotMove.DOLocalMove(plotPos[2].localPosition, 1.5f).SetEase(Ease.Linear).OnComplete(() =>
                                {
                                    girl.SetBoolTrue("sitlook");
                                    StartCoroutine(DelayRun(1f, () =>
                                    {
                                        GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("203");
                                        plotComplete = () =>
                                        {
                                            // The shadow fades in over 2 s after 0.5 s, and block
                                            // 204 starts only once it is dark.
                                            shadow.DOFade(1, 2f).SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(() =>
                                            {
                                                GameEntry.Sound.StopBGM();
                                                GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("204");
                                                plotComplete = () =>
                                                {
                                                    GameEntry.Sound.PlayBGM("4");
                                                    game.OnInit();
                                                    game.gameComplete = GameComplete;
                                                };
                                            });
                                        };
                                    }));
                                });
                            };
                        });
                    };
                }));
            });
        });
    }

    public void OnPlotComplete()
    {
        if (plotComplete != null)
            plotComplete();
    }

    /// <summary>
    /// Sets a player animator bool to true; nothing here clears it again.
    /// </summary>
    public void SetPlayerBool(string key)
    {
        controller.SetAnimBool(key, true);
    }
    public void SetPlayerTrigger(string key)
    {
        controller.SetAnimTrigger(key);
    }

    IEnumerator DogMove()
    {
        while (isfollow)
        {
            yield return null;
            // Rechecked after the yield so that, once isfollow is cleared at the seating, no
            // further move drags the dog off its placed spot.
            if (!isfollow)
            {
                yield break;
            }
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

    /// <summary>
    /// Fades the shadow out over 2.2 s and plays block 205. Its follow-up sends the boat from x 2.1
    /// to 8.6 over 35 s, about 0.19 units per second, and hides it on arrival. Five seconds into
    /// the crossing block 206 plays, and its follow-up ends the scene 5 s later with SetPlotPoint
    /// and the end screen.
    /// </summary>
    public void GameComplete()
    {
        GameEntry.Sound.StopBGM();
        shadow.DOFade(0, 2.2f).SetEase(Ease.Linear).OnComplete(() =>
        {
            GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("205");
            plotComplete = () =>
            {
                boat.gameObject.SetActive(true);
                boat.SetLocalPositionX(2.1f);
                boat.DOLocalMoveX(8.6f, 35).SetEase(Ease.Linear).OnComplete(()=> 
                {
                    boat.gameObject.SetActive(false);
                });
                StartCoroutine(DelayRun(5, () =>
                {
                    GameEntry.Sound.PlayBGM("3");
                    GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("206");
                    plotComplete = () =>
                    {
                        girl.SetBoolFalse("sitlook");
                        StartCoroutine(DelayRun(5, () =>
                        {
                            GameEntry.Sound.StopBGM();
                            SetPlotPoint();
                            GameEntry.UI.OpenUIForm(UIFormId.UIEnd);
                        }));
                    };

                }));
            };
        });
    }
}
