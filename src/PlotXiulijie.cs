/*
 * Sets up the repair-street monologue. The player and dog are placed at the left with control
 * locked, and the UI shadow fades in over one second. After a one-second hold it fades out, then
 * the dog walks to x 7 and turns.
 */
using Cinemachine;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


//修理街独白剧情
public class PlotXiulijie : ScenePlot
{
    public ExitInteract exit;
    private PlayerController controller;
    private DogComonpent dogComonpent;
    private void OnDisable()
    {
        // Stops the dog's walk if this object is disabled; skipped when OnPlot never assigned the
        // dog.
        dogComonpent?.StopMove();
    }
    public override void OnPlot()
    {
        exit.onExit = SetPlotPoint;
        GameEntry.Sound.PlayBGM("1");
        dogComonpent = GameEntry.Dog;
        dogComonpent.SetActive(true);
        dogComonpent.dog.localScale = Vector3.one;
        dogComonpent.dog.localPosition = new Vector3(-6.5f, -2.55f, 0);
        controller = GameEntry.Player.controller;
        controller.CanController(false);
        controller.transform.localPosition = new Vector3(-7, -2.4f, 0);
        controller.transform.localScale = new Vector3(1, 1, 1);
        controller.rb2d.constraints = RigidbodyConstraints2D.FreezeRotation;
        UIGame.inst.Shadow.DOFade(1, 1).SetEase(Ease.Linear).OnComplete(() =>
        {
            UIGame.inst.Shadow.DOFade(0, 1).SetDelay(1).SetEase(Ease.Linear).OnComplete(() =>
            {
                dogComonpent.MoveToPos(0.8f, new Vector3(7f, -2.55f, 0), () =>
                {
                    dogComonpent.OnTurn();
                });
                // The timer runs alongside the dog's walk, so control returns one second after the
                // fade-out rather than when the dog arrives.
                StartCoroutine(DelayRun(1.0f, OnPlotComplete));
            });
        });
    }

    public void OnPlotComplete()
    {
        controller.walkOrRun = 1.0f;
        controller.CanController(true);
    }
}
