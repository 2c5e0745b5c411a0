/*
 * Stages the first-chapter barbershop scene: OnPlot places the player, dog, telephone and camera,
 * then starts OnDialog. OnDialog plays the radio clip once, loops the tape clip, slides the tapes
 * into the radio window and opens flowchart block "00". Later steps are chained through
 * controller.plotCompleteAction. Each callback reassigns it to the next step, so each completion
 * advances the scene: walk to the phone, block "01", walk to plotTrigger3, block "02".
 * OnMusicGameReady runs the music minigame. Its completion, OnGameComplete, returns the camera to
 * the player and calls OnMusicComplete, which rings the telephone. OnPlotComplete finally gives
 * control back.
 */
using Cinemachine;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
//第一章理发店
public class PlotLifadian : ScenePlot
{
	public SpriteRenderer shadow;
	public SpriteRenderer telephone;
	public Transform radioWindow;//收音机窗口
	public Transform leftTape;//左侧磁带
	public Transform rightTape;//右侧磁带
	public PolygonCollider2D plotCM;//剧情相机边界
	public Transform plotCMpos;//剧情相机
	public SpriteRenderer chair;
	public Transform plotTrigger;//触发点
	public Transform plotTrigger2;//触发点
	public Transform plotTrigger3;//触发点
	public AudioClip radioClip;
	public AudioClip tapeClip;
	public AudioSource radioSource;
	public AudioSource teleSource;
	public ExitInteract exit;
	[System.Serializable]
	public struct AnimShadow
	{
		public System.Collections.Generic.List<SpriteRenderer> shadow;
	}
	/// <summary>
	/// Cached in OnPlot and used by every callback below, so OnPlot must run before any other
	/// public method here.
	/// </summary>
	private PlayerController controller;
	/// <summary>
	/// Set only in OnMusicGame, after its one-second wait; OnGameComplete reads it, so it relies on
	/// that point having been reached.
	/// </summary>
	private MusicGame game;
	public override void OnPlot()
	{
		exit.onExit = SetPlotPoint;
		GameEntry.Dog.SetActive(true);
		GameEntry.Dog.SetPos(new Vector3(-1.7f, -0.8f, 0));
		GameEntry.Dog.SetRb2dType(RigidbodyType2D.Dynamic);
		// Full-alpha black cover that OnMusicComplete later fades to 0 over three seconds.
		shadow.color = UtilsColor.GetColor("000000", 255);
		controller = GameEntry.Player.controller;
		// A zero-duration fade hides the telephone at once; OnMusicComplete fades it back in over
		// 0.5 seconds.
		telephone.DOFade(0, 0);//电话设置不可见
		GameEntry.Dog.SetAnimTrigger("sleep");//小狗趴下
		controller.transform.position = Vector3.zero;
		controller.ShowHideShadow(false);//隐藏影子
		controller.transform.localPosition = plotTrigger.localPosition;//触发器设置到玩家对应的位置
		controller.transform.localScale = plotTrigger.localScale;//设置方向
		controller.rb2d.constraints = RigidbodyConstraints2D.FreezeRotation;
		controller.CanController(false);//主角不可控
		// Alpha 0 keeps the player invisible until OnMusicGame tweens the sprite colour to white
		// over one second.
		GameEntry.Player.sr.color = UtilsColor.GetColor("2c2c2c", 0);//先隐藏玩家
		GameEntry.CM.SetBorder(plotCM);//设置边界
		GameEntry.CM.SetFollow(plotCMpos);//镜头跟随
		StartCoroutine(OnDialog());
	}

	//触发器进入并且触发对话
	System.Collections.IEnumerator OnDialog()
	{
		// Two-second hold before the UI shadow is hidden, then the radio clip plays once because
		// loop is off.
		yield return new WaitForSeconds(2);
		UIGame.inst.HideShadow(0f);//黑幕消失
		radioSource.loop = false;
		radioSource.clip = radioClip;
		radioSource.Play();
		// Waiting for the clip's length lets the one-shot radio clip finish before the looping
		// tape clip replaces it.
		yield return new WaitForSeconds(radioSource.clip.length);
		radioSource.clip = tapeClip;
		radioSource.loop = true;
		radioSource.Play();
		controller.SetAnimTrigger("kouqin");//角色转身
		chair.enabled = false;
		UtilsGameObject.SetActive(radioWindow, true);//收音机窗口显示
		UtilsGameObject.SetActive(radioWindow.Find("shadow"), false);
		// Tapes sit at -680 and 680 with alpha 0 and fade in over 2 seconds, which the following
		// two-second wait covers before dialogue starts.
		leftTape.SetLocalPositionX(-680);//左侧磁带移动到窗口内
		rightTape.SetLocalPositionX(680);//右侧磁带移动到窗口内
		leftTape.GetComponent<Image>().color = UtilsColor.GetColor("FFFFFF", 0);
		leftTape.GetComponent<Image>().DOFade(1, 2f);
		rightTape.GetComponent<Image>().color = UtilsColor.GetColor("FFFFFF", 0);
		rightTape.GetComponent<Image>().DOFade(1, 2f);
		yield return new WaitForSeconds(2);
		GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("00");//进入对话剧情
		// Each plotCompleteAction body replaces itself with the next step. The first completion
		// walks to plotTrigger2 and answers the phone. The second opens block "01". The third
		// waits one second, walks to plotTrigger3 and opens block "02".
		controller.plotCompleteAction = delegate
		{
			controller.ShowHideShadow(true);//设置影子可见
			chair.enabled = true;
			StartCoroutine(controller.MoveToPos(plotTrigger2.localPosition, plotTrigger2.localPosition, delegate
			{
				controller.SetAnimBool("telephone", true);//拿起电话
				teleSource.Stop();
				// Clears the shake bool on the Animator of plotTrigger2's parent.
				plotTrigger2.parent.GetComponent<Animator>().SetBool("shake", false);
				controller.plotCompleteAction = delegate
				{
					GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("01");//进入对话剧情
					controller.plotCompleteAction = delegate
					{
						StartCoroutine(DelayRun(1.0f, controller.MoveToPos(plotTrigger3.localPosition, plotTrigger3.localPosition, delegate 
						{
							radioSource.loop = true;
							radioSource.clip = tapeClip;
							radioSource.Play();
							UtilsGameObject.SetActive(radioWindow, true);//收音机窗口显示
							UtilsGameObject.SetActive(radioWindow.Find("shadow"), true);
							// Tapes return fully opaque at -680 and 680 without a fade, the start
							// positions OnMusicGame slides them from.
							leftTape.GetComponent<Image>().color = UtilsColor.GetColor("FFFFFF", 255);
							rightTape.GetComponent<Image>().color = UtilsColor.GetColor("FFFFFF", 255);
							leftTape.SetLocalPositionX(-680);//左侧磁带回归原位
							rightTape.SetLocalPositionX(680);//右侧磁带回归原位
							GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("02");//进入对话剧情
						}, false, true)));
					};
				};
			}, false, true));//角色移动触发第三次对话
		};//角色移动触发第二次对话
	}

	//音游开始
	public void OnMusicGameReady() 
	{
		// Stops the looping tape clip before BGM "0" starts in OnMusicGame.
		radioSource.Stop();
		StartCoroutine(OnMusicGame());
	}

	System.Collections.IEnumerator OnMusicGame()
	{
		// Each tape moves 300 units inward (680 to 380) over one second; the following one-second
		// wait lets both tweens finish.
		leftTape.DOLocalMoveX(-380, 1).SetEase(Ease.Linear);//左侧磁带移动到窗口外
		rightTape.DOLocalMoveX(380, 1).SetEase(Ease.Linear);//右侧磁带移动到窗口外
		
		yield return new WaitForSeconds(1);
		// A direct cast, so GetGame must return a MusicGame here or an InvalidCastException is
		// thrown.
		game = (MusicGame)GameEntry.Chapters.curChapters.miniGame.GetGame(MiniGameType.music);
		GameEntry.Sound.PlayBGM("0");
		game.OnInit();
		game.onComplete = OnGameComplete;
		// Every background child image starts at alpha 0, so the fades below reveal them.
		for (int i = 0; i < game.bg.childCount; i++)//音游背景隐藏
		{
			game.bg.GetChild(i).GetComponent<Image>().color = UtilsColor.GetColor("FFFFFF", 0);
		}
		
		GameEntry.Player.sr.DOColor(Color.white,1).SetEase(Ease.Linear);//主角显示
		//剧情内配置节点
		System.Collections.Generic.List<ClickPoint> list = new System.Collections.Generic.List<ClickPoint>();
		list.Add(new ClickPoint(16.13f, 2.0f, 1, 1));
		list.Add(new ClickPoint(18.2f, 2.0f, 2, 1));
		list.Add(new ClickPoint(20.73f, 2.0f, 3, 2));
		list.Add(new ClickPoint(22.5f, 2.0f, 4, 2));
		list.Add(new ClickPoint(24.51f, 2.0f, 5, 2));
		list.Add(new ClickPoint(26.52f, 2.0f, 6, 2));
		list.Add(new ClickPoint(28.6f, 2.0f, 7, 1));
		list.Add(new ClickPoint(30.78f, 2.0f, 8, 1));
		list.Add(new ClickPoint(32.7f, 2.0f, 9, 2));
		list.Add(new ClickPoint(34.72f, 2.0f, 5, 2));
		list.Add(new ClickPoint(37.05f, 2.0f, 6, 2));
		MusicClick musicClick = new MusicClick(list);
		//剧情内设置开始和结束时间
		game.OnStart(musicClick, 14f, 41.0f);
		// Staggered fades: bg1 at 0 s, bg2 at 0.5 s, bg3 at 1.0 s, each lasting 0.5 s, so all
		// three are visible by 1.5 s.
		game.bg.Find("bg1").GetComponent<Image>().DOFade(1, 0.5f);
		game.bg.Find("bg2").GetComponent<Image>().DOFade(1, 0.5f).SetDelay(0.5f);
		game.bg.Find("bg3").GetComponent<Image>().DOFade(1, 0.5f).SetDelay(1.0f);
	}
	//音游进行完毕
	public void OnGameComplete()
	{
		leftTape.GetComponent<Image>().DOFade(0, 2);
		rightTape.GetComponent<Image>().DOFade(0, 2);
		// Only bg1's fade carries the continuation. bg2 and bg3 fade over the same two seconds
		// alongside it.
		game.bg.Find("bg1").GetComponent<Image>().DOFade(0, 2).OnComplete(() => 
		{
			game.OnEnd();
			UtilsGameObject.SetActive(radioWindow, false);
			// Timeline after the two-second fade: wait 3 s, pan the plot camera target to x 0 over
			// 2 s, wait 0.5 s. The camera returns to the player 7.5 s after OnGameComplete starts.
			StartCoroutine(DelayRun(3.0f,()=> 
			{
				plotCMpos.DOLocalMoveX(0, 2).SetEase(Ease.Linear).OnComplete(() => 
				{
					StartCoroutine(DelayRun(0.5f, () => 
					{
						// Restores the camera border to this object's own collider, replacing the
						// plot border set in OnPlot.
						GameEntry.CM.SetBorder(GetComponent<PolygonCollider2D>());
						GameEntry.CM.SetFollow(GameEntry.Player.player);
						OnMusicComplete();
					}));
				});//镜头缩小回到玩家位置
			}));
		});
		game.bg.Find("bg2").GetComponent<Image>().DOFade(0, 2);
		game.bg.Find("bg3").GetComponent<Image>().DOFade(0, 2);

	}
	//剧情对话结束
	public void OnMusicComplete()
	{
		GameEntry.Dog.SetAnimTrigger("awake");
		teleSource.Play();
		// Starts the ringing; the walk to plotTrigger2 later stops teleSource.
		telephone.GetComponent<Animator>().SetBool("shake", true);
		// Half a second later the telephone fades in over 0.5 s, and only once it is visible does
		// the black cover fade out over 3 s.
		StartCoroutine(DelayRun(0.5f, () =>
		{
			telephone.DOFade(1, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
			{
				shadow.DOFade(0f, 3f).SetEase(Ease.Linear);
			});
			GameEntry.Sound.StopBGM();
			controller.SetAnimTrigger("qishen");
		}));
		
	}
	//理发电台剧情对话结束
	public void OnRadioPolt()
	{
		// After one second, arms a two-step plotCompleteAction chain. The first completion hides
		// the radio window and stops the radio. The second opens block "03".
		StartCoroutine(DelayRun(1.0f, () =>
		{
			controller.SetAnimTrigger("radio");//角色转身
			controller.plotCompleteAction = delegate
			{
				UtilsGameObject.SetActive(radioWindow, false);
				radioSource.Stop();
				controller.plotCompleteAction = delegate
				{
					GameEntry.Chapters.curChapters.flowchart.DoFlowPlayer("03");//进入对话剧情
				};
			};
		}));
	}
	
	//理发店剧情对话结束
	public void OnPlotComplete()
	{
		// Ends the scene: the dog stands, the player regains control and BGM "1" starts.
		GameEntry.Dog.SetAnimTrigger("stand");
		GameEntry.Player.controller.CanController(true);
		GameEntry.Sound.PlayBGM("1");
	}

}
