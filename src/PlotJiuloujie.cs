/*
 * Opens a scene with a fade and then hands control straight back. OnPlot places the dog and the
 * player with control off, fades the UI shadow in and out, and sends the dog walking to x 7.5,
 * where it turns. One second later OnPlotComplete restores control with walkOrRun at 1.
 */
using DG.Tweening;
using UnityEngine;

public class PlotJiuloujie : ScenePlot
{
    public ExitInteract exit;
    PlayerController controller;
    DogComonpent dogComonpent;

    /// <summary>
    /// Stops the dog's walk if the object is disabled mid-move; the null check covers OnPlot never
    /// having run.
    /// </summary>
    private void OnDisable()
    {
        dogComonpent?.StopMove();
    }

    public override void OnPlot()
    {
        exit.onExit = SetPlotPoint;
        GameEntry.Sound.PlayBGM("1");
        dogComonpent = GameEntry.Dog;
        dogComonpent.SetActive(true);
        dogComonpent.dog.localScale = Vector3.one;
        dogComonpent.dog.localPosition = new Vector3(-9f, -1.35f, 0f);

        controller = GameEntry.Player.controller;
        controller.CanController(false);
        controller.transform.localPosition = new Vector3(-9.3f, -1.2f, 0f);
        controller.transform.localScale = new Vector3(1f, 1f, 1f);
        controller.rb2d.constraints = RigidbodyConstraints2D.FreezeRotation;

        UIGame.inst.Shadow.DOFade(1, 1f).SetEase(Ease.Linear).OnComplete(() =>
        {
            UIGame.inst.Shadow.DOFade(0, 1f).SetEase(Ease.Linear).SetDelay(1f).OnComplete(() =>
            {
                //开始移动
                dogComonpent.MoveToPos(0.8f, new Vector3(7.5f, -1.35f, 0f), () =>
                {
                    //停下
                    dogComonpent.OnTurn();
                });
                StartCoroutine(DelayRun(1, () => { OnPlotComplete(); }));
            });
        });
    }

    public void OnPlotComplete()
    {
        controller.walkOrRun = 1f;
        controller.CanController(true);
    }
}
