/*
 * Sets up the street scene. OnPlot places the dog and player, locks control and fades the UI
 * shadow in. While the screen is dark it initialises the dove with the camera. After fading back
 * out it starts the dove's plot coroutine. When the dove reports completion, the camera follows
 * the player, the dog walks off and control returns a second later.
 */
using Cinemachine;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

//理发街针对剧情
public class PlotLifajie : ScenePlot
{
	public ItemPlot dove;
	public ExitInteract exit;
	private CinemachineVirtualCamera cm;
	private PlayerController controller;
	private DogComonpent dogComonpent;
	private void OnDisable()
	{
		// The null-conditional skips this when OnPlot never ran.
		dogComonpent?.StopMove();
	}
	public override void OnPlot()
	{
		exit.onExit = SetPlotPoint;
		GameEntry.Sound.PlayBGM("1");
		dogComonpent = GameEntry.Dog;
		dogComonpent.SetActive(true);
		dogComonpent.dog.localScale = Vector3.one;
		dogComonpent.dog.localPosition = new Vector3(0, -1.35f, 0);
		cm = GameEntry.CM.cm;
		controller = GameEntry.Player.controller;
		controller.CanController(false);
		controller.transform.localPosition = new Vector3(-0.5f, -1.2f, 0);
		controller.transform.localScale = new Vector3(1, 1, 1);
		controller.rb2d.constraints = RigidbodyConstraints2D.FreezeRotation;


		// Assigned before the fades, so it is in place before OnPlotStart begins.
		dove.plotCompleteAction = () =>
		{
			cm.Follow = controller.transform;
			dogComonpent.MoveToPos(0.8f, new Vector3(7.9f, -1.35f, 0), () =>
			{
				dogComonpent.OnTurn();
			});
			// Control returns after one second without waiting for the dog to arrive.
			StartCoroutine(DelayRun(1.0f, OnPlotComplete));
		};
		UIGame.inst.Shadow.DOFade(1, 1).SetEase(Ease.Linear).OnComplete(() =>
		{
			dove.OnPlotInit(cm);
			UIGame.inst.Shadow.DOFade(0, 1).SetDelay(1).SetEase(Ease.Linear).OnComplete(() =>
			{
				StartCoroutine(dove.OnPlotStart());
			});
		});

	}

	public void OnPlotComplete()
	{
		controller.walkOrRun = 1.0f;
		controller.CanController(true);
	}
}
