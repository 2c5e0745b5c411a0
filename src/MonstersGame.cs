/*
 * Runs a scripted turn-based battle scene whose steps are driven by a flowchart. OnInit
 * letterboxes the window, places the actors off screen and starts StartGame. StartGame slides the
 * actors in, then repeatedly starts a flowchart block and waits until OnComplete clears isOn. Each
 * of the three GameRound calls plays a ready block, the block for the chosen skill, the skill
 * effect and a per-round end block. Run, SkillComplete, HitPlayer and HitRole report back by
 * setting the flowchart bool "monsters" to true, mostly after their tween or effect ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MonstersGame : MiniGame
{
	public AnimationCurve animCurve;

	public RectTransform topshadow;
	public RectTransform bottomshadow;
	public RectTransform window;
	public RectTransform leftBorder;
	public RectTransform rightBorder;

	public Transform skill;
	public MonstersHp playerHp;
	public MonstersHp roleHp;
	public Image role1;
	public Image role1hand;
	public Image role2;
	public DOTweenAnimation shake;
	public Animator handAnim;
	public List<MonstersEff> playerEff;
	public List<MonstersEff> roleEff;

	public CanvasGroup roleinfo1Canvas;
	public CanvasGroup roleinfo2Canvas;

	public Image skillCanvas;
	public RectTransform skillshadow;

	[HideInInspector]
	public Action gameComplete;

	private MonstersType playerType;
	private MonstersType roleType;
	/// <summary>
	/// Wait flag: set true after each DoFlow call, and the coroutine spins on it until OnComplete
	/// sets it false.
	/// </summary>
	private bool isOn;

	/// <summary>
	/// Horizontal inset in 1920x1080 reference units, computed once in OnInit.
	/// </summary>
	float border;

	private void Update()
	{
		// Keys A, S, D and Q, W, E play the first three player and role effects directly, outside
		// the round flow.
		if (Input.GetKeyDown(KeyCode.A))
		{
			playerEff[0].Run();
		}
		if (Input.GetKeyDown(KeyCode.S))
		{
			playerEff[1].Run();
		}
		if (Input.GetKeyDown(KeyCode.D))
		{
			playerEff[2].Run();
		}
		if (Input.GetKeyDown(KeyCode.Q))
		{
			roleEff[0].Run();
		}
		if (Input.GetKeyDown(KeyCode.W))
		{
			roleEff[1].Run();
		}
		if (Input.GetKeyDown(KeyCode.E))
		{
			roleEff[2].Run();
		}
	}

    public override void OnInit()
    {
	    base.OnInit();

		// For a 2400x1080 screen the 16:9 area is 1920 px wide, so 480 px are spare and border =
		// 240*(1080/1080) = 240. For a 1920x1440 screen the else branch finds 1440-1080 = 360
		// spare and border = 180*(1920/1920) = 180.
		if (Screen.width / (float)Screen.height >= 16f / 9)
		{
			float showWidth = Screen.width - (1920f * Screen.height / 1080f);
			border = (showWidth / 2) * (1080f / Screen.height);
		}
		else
		{
			float showHeight = Screen.height - (1080f * Screen.width / 1920f);
			border = (showHeight / 2) * (1920f / Screen.width);
		}
		window.offsetMin = new Vector2(border, 0);
		window.offsetMax = new Vector2(-border, 0);
		leftBorder.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, border);
		rightBorder.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, border);

		// Start layout: StartGame later moves the shadows from ±(960,540) to y = ±1080 and the
		// actors from x = ±1500 to ±810.
		topshadow.localPosition = new Vector3(960, 540, 0);
		bottomshadow.localPosition = new Vector3(-960, -540, 0);
		role1.transform.localPosition = new Vector3(-1500, -190, 0);
		role2.transform.localPosition = new Vector3(1500, 490, 0);

		roleinfo1Canvas.alpha = 0;
		roleinfo2Canvas.alpha = 0;

		skillshadow.gameObject.SetActive(false);

		StartCoroutine(StartGame());
    }

	/// <summary>
	/// 游戏开始
	/// </summary>
	/// <returns></returns>
	IEnumerator StartGame()
	{
		topshadow.DOLocalMoveY(1080, 1);
		bottomshadow.DOLocalMoveY(-1080, 1);
		yield return new WaitForSeconds(1);

		role1.transform.DOLocalMoveX(-810, 1).SetEase(Ease.Linear);
		role2.transform.DOLocalMoveX(810, 1).SetEase(Ease.Linear);
		yield return new WaitForSeconds(1.5f);

		roleinfo1Canvas.DOFade(1, 1);
		roleinfo2Canvas.DOFade(1, 1);

		yield return new WaitForSeconds(1.5f);

		//播放开始剧情
		GameEntry.Chapters.curChapters.flowchart.DoFlow("monsters_init");
		// isOn is set after DoFlow, so the wait ends only on an OnComplete that arrives after this
		// line.
		isOn = true;
		while (isOn)
		{
			yield return null;
		}

		// The round number only picks the end block, e.g. round 2 runs "monsters_end_2".
		yield return GameRound(1);
		yield return GameRound(2);
		yield return GameRound(3);

		//BOSS技能
		skillshadow.gameObject.SetActive(true);
		role1.transform.DOLocalMoveY(-560, 1).SetEase(Ease.Linear);
		yield return new WaitForSeconds(1);

		GameEntry.Chapters.curChapters.flowchart.DoFlow("monsters_complete");
		isOn = true;
		while (isOn)
		{
			yield return null;
		}
	}

	/// <summary>
	/// 游戏回合
	/// </summary>
	IEnumerator GameRound(int round)
	{
		//请选择一个选项来攻击梦魇
		GameEntry.Chapters.curChapters.flowchart.DoFlow("monsters_ready");
		isOn = true;
		while (isOn)
		{
			yield return null;
		}

		//播放用户选择的技能
		GameEntry.Chapters.curChapters.flowchart.DoFlow("monsters_skill_" + (int)playerType);
		isOn = true;
		while (isOn)
		{
			yield return null;
		}

		// This wait is ended by OnComplete, not by SkillAnim's callback, which only sets the
		// flowchart bool.
		SkillAnim();
		isOn = true;
		while (isOn)
		{
			yield return null;
		}

		//梦魇回复生命值
		GameEntry.Chapters.curChapters.flowchart.DoFlow("monsters_end_" + round);
		isOn = true;
		while (isOn)
		{
			yield return null;
		}
	}

	public IEnumerator OnGameComplete()
	{
		// The shadows return to ±540 to cover the scene; the 1.2 s wait outlasts the 1 s tween
		// before the object is hidden and gameComplete fires.
		topshadow.DOLocalMoveY(540, 1);
		bottomshadow.DOLocalMoveY(-540, 1);
		yield return new WaitForSeconds(1.2f);
		UtilsGameObject.SetActive(game, false);
		gameComplete?.Invoke();
	}

	public void OnComplete()
	{
		isOn = false;
	}

	public void ShowSkill()
	{
		UtilsGameObject.SetActive(skill, true);
	}

	public void Run(int type)
	{
		UtilsGameObject.SetActive(skill, false);
		// The cast is not range-checked, and SkillAnim later indexes playerEff with it, so type
		// must be a valid playerEff index.
		playerType = (MonstersType)type;
		GameEntry.Chapters.curChapters.flowchart.SetBoolVar("monsters", true);
	}

	public void SkillAnim()
	{
		playerEff[(int)playerType].Run();
		// onComplete is assigned, not added, so each call replaces the handler left from the
		// previous round.
		playerEff[(int)playerType].onComplete = () =>
		{
			StartCoroutine(SkillComplete());
		};
	}

	public void RunRole(MonstersType type)
	{
		roleType = type;
		roleEff[(int)roleType].Run();
		skillshadow.gameObject.SetActive(true);
		roleEff[(int)roleType].onComplete = () =>
		{
			skillshadow.gameObject.SetActive(false);
			StartCoroutine(SkillComplete());
		};
	}

	IEnumerator SkillComplete()
	{
		//添加延迟，等恢复血条完成
		yield return new WaitForSeconds(0.5f);
		GameEntry.Chapters.curChapters.flowchart.SetBoolVar("monsters", true);
	}

	public void HitPlayer(int _hp)
	{
		// A positive _hp is damage: MonstersHp.Run subtracts it with a floor of 0, e.g. 10 - 3
		// leaves 7 and a 0.7 fill, and the bool is set only after the 1 s bar tween. Zero or less
		// just nudges role1, its hand and the bar 20 units left, signalling when role1's move
		// ends.
		if (_hp > 0)
		{
			shake.DORestart();
			role1.DOFade(0, 0.5f).SetDelay(0.5f).SetEase(animCurve).OnComplete(() =>
			{
				playerHp.Run(_hp, () =>
				{
					GameEntry.Chapters.curChapters.flowchart.SetBoolVar("monsters", true);
				});
			});
			role1hand.DOFade(0, 0.5f).SetDelay(0.5f).SetEase(animCurve);
		}
		else
		{
			role1.transform.DOLocalMoveX(role1.transform.localPosition.x - 20, 0.5f).SetEase(animCurve).OnComplete(() =>
			{
				GameEntry.Chapters.curChapters.flowchart.SetBoolVar("monsters", true);
			});
			role1hand.transform.DOLocalMoveX(role1hand.transform.localPosition.x - 20, 0.5f).SetEase(animCurve);
			playerHp.transform.DOLocalMoveX(playerHp.transform.localPosition.x - 20, 0.5f).SetEase(animCurve);
		}
	}

	public void HitRole(int _hp)
	{
		// Same as HitPlayer but for role2, with no shake and no 0.5 s delay before the fade.
		if (_hp > 0)
		{
			role2.DOFade(0, 0.5f).SetEase(animCurve).OnComplete(() =>
			{
				roleHp.Run(_hp, () =>
				{
					GameEntry.Chapters.curChapters.flowchart.SetBoolVar("monsters", true);
				});
			});
		}
		else
		{
			role2.transform.DOLocalMoveX(role2.transform.localPosition.x - 20, 0.5f).SetEase(animCurve).OnComplete(() =>
			{
				GameEntry.Chapters.curChapters.flowchart.SetBoolVar("monsters", true);
			});
			roleHp.transform.DOLocalMoveX(roleHp.transform.localPosition.x - 20, 0.5f).SetEase(animCurve);
		}
	}
}

/// <summary>
/// The three skills: indexes into playerEff and roleEff, and N of block "monsters_skill_N".
/// </summary>
public enum MonstersType
{
	skillA,
	skillB,
	skillC,
}
