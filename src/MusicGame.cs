/*
 * Plays a two-lane rhythm game from a chart of timed notes. OnStart resets the timeline, stores
 * the chart and starts Guide and Timer. Each fixed step, Timer spawns a due note from the pools
 * and moves every live note in leftItems and rightItems by its per-step speed, calling OnComplete
 * when the time runs out. Arrow keys or OnClick judge the clickable notes in one lane against its
 * area: hits go to SuccessPoint, the rest to PutPoint. The MusicArea and MusicBottom triggers
 * route notes to MissPoint and PutPoint. runWay 1 means the left lane, any other value the right.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cursor over the chart; GetPoint returns the next note and advances index.
/// </summary>
public struct MusicClick
{
	private int index;

	public List<ClickPoint> points;

	public MusicClick(List<ClickPoint> clicks)
	{
		index = 0;
		points = clicks;
	}

	/// <summary>
	/// Expects points sorted by createTime; at most one note is spawned per call.
	/// </summary>
	public bool IsCreate(float times)
	{
		return index < points.Count && times >= points[index].createTime;
	}

	public ClickPoint GetPoint()
	{
		return points[index++];
	}
}

public class ClickPoint
{
	/// <summary>
	/// 创建时间
	/// </summary>
	public float createTime;

	/// <summary>
	/// 到达判定时间
	/// </summary>
	public float pointTime;

	/// <summary>
	/// 持续时间
	/// </summary>
	public float dur;

	/// <summary>
	/// 长条类型
	/// </summary>
	public int type;

	/// <summary>
	/// 点击类型
	/// </summary>
	public int runway;

	public ClickPoint(float _createTime, float _dur, int _type, int _runway)
	{
		createTime = _createTime;
		dur = _dur;
		// The note reaches the judge area dur seconds after spawning, e.g. createTime 2.0 and dur
		// 1.5 give pointTime 3.5.
		pointTime = createTime + dur;
		// type is 1-based: it picks notesPre[type - 1] and is the pool key; runway 1 is the left
		// lane and any other value the right.
		type = _type;
		runway = _runway;
	}
}

public struct BetweenNum
{
	public float big;
	public float small;

	public BetweenNum(float num1, float num2)
	{
		// The bounds are ordered here, so the edges can be passed in either order; both ends are
		// inclusive.
		small = num1 < num2 ? num1 : num2;
		big = num1 < num2 ? num2 : num1;
	}

	public bool IsBetween(float num)
	{
		return small <= num && num <= big;
	}
}

public class MusicGame : MiniGame
{
	public Transform notePools;
	public Transform effPools;
	public BoxCollider2D leftArea;
	public BoxCollider2D rightArea;
	public Transform bg;
	public List<MusicPoint> leftItems;
	public List<MusicPoint> rightItems;
	public List<Transform> notesPre;
    public Transform effPre;

	public RectTransform leftClick;
	public RectTransform rightClick;

	public RectTransform bottom;

	public Action onComplete;

	/// <summary>
	/// Start height of notes in local units: the bottom screen edge raised by the bottom border's
	/// height.
	/// </summary>
	private float down;
	/// <summary>
	/// OnClick ignores input while timeline is below startTime; this default holds until OnStart
	/// sets it.
	/// </summary>
	private float startTime = 100;
	private float timeTotal = 100;
	public float timeline;
	/// <summary>
	/// Because musicClick is a field, GetPoint advances this stored copy; OnStart copies the struct
	/// it is given, so the caller's cursor does not move.
	/// </summary>
	public MusicClick musicClick;
	private Collider2D[] coll2D = new Collider2D[1];
	public Transform tips;

	public override void OnInit()
	{
		base.OnInit();

		GameEntry.Pools.AddDifferentPools(PoolsType.music, notePools.Find("pools"), notePools.Find("works"));
		GameEntry.Pools.AddDifferentPools(PoolsType.eff, effPools.Find("pools"), effPools.Find("works"));

		// The trigger is sized to the rect and shifted up by half its height; notes entering it
		// reach PutPoint through MusicBottom.
		bottom.SetLocalPositionY(Screen.height / 2f);
		BoxCollider2D _coll = bottom.GetComponent<BoxCollider2D>();
		_coll.size = new Vector2(bottom.rect.width, bottom.rect.height);
		_coll.offset = new Vector2(0, bottom.rect.height / 2);
		down = -(Screen.height / 2f) + UIGame.inst.BottomBorder.rect.height;

		leftClick.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width / 2f - UIGame.inst.border);
		rightClick.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width / 2f - UIGame.inst.border);

		// Joystick mode shows the tap-left-or-right hint, otherwise the arrow-key hint; Guide
		// fades it in later.
		if (GameEntry.inst.isJoystick)
		{
			tips.GetComponent<Text>().text = "点击屏幕<color='red'>左</color>或<color='red'>右</color>\n激活进入齿轮的音符";
		}
		else
		{
			tips.GetComponent<Text>().text = "按下键盘<color='red'>←</color>或<color='red'>→</color>\n激活进入齿轮的音符";
		}
		UtilsGameObject.SetActive(tips, false);

		RectTransform _bgTran = bg.GetComponent<RectTransform>();
		_bgTran.offsetMin = new Vector2(UIGame.inst.border, 0);
		_bgTran.offsetMax = new Vector2(-UIGame.inst.border, 0);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			OnClick(0);
		}
		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			OnClick(1);
		}
	}

	public void OnClick(int leftRight)
	{
		if (timeline < startTime)
			return;

		if (leftRight == 0)
		{
			if (leftItems.Count > 0)
			{
				for (int i = 0; i < leftItems.Count; i++)
				{
					// Notes are skipped during their first 0.5 s after being enabled and once
					// MissPoint has marked them.
					if (leftItems[i].canClick == false)
						continue;

					if (leftItems[i].isMiss == true)
						continue;

					// A hit needs the note's top or bottom edge inside the area's world-space
					// vertical span. Example: an area centred at 0 with extent 50 spans [-50, 50];
					// a note centred at 80 with extent 40 has its bottom at 40 and scores, but
					// centred at 100 both edges fall outside and PutPoint fades it out.
					BetweenNum area = new BetweenNum(leftArea.transform.position.y + leftArea.bounds.extents.y, leftArea.transform.position.y - leftArea.bounds.extents.y);
					bool topIn = area.IsBetween(leftItems[i].rt.position.y + leftItems[i].coll2D.bounds.extents.y);
					bool bottomIn = area.IsBetween(leftItems[i].rt.position.y - leftItems[i].coll2D.bounds.extents.y);
					if (topIn || bottomIn)
					{
						SuccessPoint(leftItems[i]);
					}
					else
					{
						PutPoint(leftItems[i]);
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < rightItems.Count; i++)
			{
				if (rightItems[i].canClick == false)
					continue;

				if (rightItems[i].isMiss == true)
					continue;

				BetweenNum area = new BetweenNum(rightArea.transform.position.y + rightArea.bounds.extents.y, rightArea.transform.position.y - rightArea.bounds.extents.y);
				bool topIn = area.IsBetween(rightItems[i].rt.position.y + rightItems[i].coll2D.bounds.extents.y);
				bool bottomIn = area.IsBetween(rightItems[i].rt.position.y - rightItems[i].coll2D.bounds.extents.y);
				if (topIn || bottomIn)
				{
					SuccessPoint(rightItems[i]);
				}
				else
				{
					PutPoint(rightItems[i]);
				}
			}
		}
	}

	public void OnComplete()
	{
		GameEntry.Pools.DestroyDifferentPools(PoolsType.music);
		GameEntry.Pools.DestroyDifferentPools(PoolsType.eff);
		onComplete?.Invoke();
	}

	public void OnStart(MusicClick _musicClick, float _startTime, float _timeTotal)
	{
		timeline = 0;
		this.startTime = _startTime;
		this.timeTotal = _timeTotal;
		this.musicClick = _musicClick;
		leftItems = new List<MusicPoint>();
		rightItems = new List<MusicPoint>();
		StartCoroutine(Guide());
		StartCoroutine(Timer());
	}

	public void MissPoint(MusicPoint item)
	{
		if (item == null)
			return;

		// isMiss stops OnClick from judging the note while it fades.
		item.isMiss = true;
		item.animator.SetTrigger("disappear");
		item.animEvent.Complete = () =>
		{
			// The index is looked up when the animation ends, not at the miss, because other notes
			// may have left the list in between.
			int _index = item.runWay == 1 ? leftItems.IndexOf(item) : rightItems.IndexOf(item);
			GameEntry.Pools.PutDifferentPools(PoolsType.music, item.type.ToString(), item.rt);
			(item.runWay == 1 ? leftItems : rightItems).RemoveAt(_index);
		};
	}

	public void SuccessPoint(MusicPoint item)
	{
		// Unlike MissPoint and PutPoint, this pools and removes the note at once. A "click" effect
		// is then taken from the eff pool at the lane's area, scaled 4x, and pooled again when its
		// animation ends.
		item.speed = 0;
		int _index = item.runWay == 1 ? leftItems.IndexOf(item) : rightItems.IndexOf(item);
		GameEntry.Pools.PutDifferentPools(PoolsType.music, item.type.ToString(), item.rt);
		(item.runWay == 1 ? leftItems : rightItems).RemoveAt(_index);

		AnimEvent _anim = GameEntry.Pools.GetDifferentPools(PoolsType.eff, "click", effPre).GetComponent<AnimEvent>();
		RectTransform _rt = _anim.GetComponent<RectTransform>();
		_rt.anchoredPosition = item.runWay == 1 ? leftArea.transform.localPosition : rightArea.transform.localPosition;
		_rt.localScale = new Vector3(4, 4, 1);
		_anim.Complete = () =>
		{
			GameEntry.Pools.PutDifferentPools(PoolsType.eff, "click", _anim.transform);
		};
	}

	public void PutPoint(MusicPoint item)
	{
		// Speed 0 holds the note in place while its disappear animation plays.
		item.speed = 0;
		item.animator.SetTrigger("disappear");
		item.animEvent.Complete = () =>
		{
			int _index = item.runWay == 1 ? leftItems.IndexOf(item) : rightItems.IndexOf(item);
			GameEntry.Pools.PutDifferentPools(PoolsType.music, item.type.ToString(), item.rt);
			(item.runWay == 1 ? leftItems : rightItems).RemoveAt(_index);
		};
	}

	private IEnumerator Guide()
	{
		UtilsGameObject.SetActive(tips, true);
		tips.GetComponent<CanvasGroup>().alpha = 0;
		tips.GetComponent<CanvasGroup>().DOFade(1, 1).SetEase(Ease.Linear);

		yield return new WaitForSeconds(3);

		MusicPoint _note = GameEntry.Pools.GetDifferentPools(PoolsType.music, "1", notesPre[0]).GetComponent<MusicPoint>();
		_note.rt.anchoredPosition = new Vector2(leftArea.transform.localPosition.x, down - _note.rt.rect.height * _note.rt.localScale.y / 2);
		_note.type = 1;
		_note.runWay = 1;
		// Per-step speed that covers the distance to leftArea in 3 s: with fixedDeltaTime 0.02
		// that is 150 steps, so 900 units gives 6 per step. Timer moves the note because it is in
		// leftItems.
		_note.speed = (-_note.rt.anchoredPosition.y + leftArea.transform.localPosition.y) / (3 / Time.fixedDeltaTime);
		leftItems.Add(_note);

		while (_note.rt.anchoredPosition.y < leftArea.transform.localPosition.y)
		{
			yield return null;
		}

		_note.speed = 0;
		// Scores the first left note, which is the demo note when no chart note entered the left
		// lane before it.
		SuccessPoint(leftItems[0]);

		tips.GetComponent<CanvasGroup>().DOFade(0, 1).SetEase(Ease.Linear).OnComplete(() =>
		{
			UtilsGameObject.SetActive(tips, false);
		});
	}

	private IEnumerator Timer()
	{
		while (timeline < timeTotal)
		{
			// At most one note spawns per fixed step, so notes due in the same step come out on
			// consecutive steps.
			if (musicClick.IsCreate(timeline))
			{
				ClickPoint _point = musicClick.GetPoint();
				MusicPoint _note = GameEntry.Pools.GetDifferentPools(PoolsType.music, _point.type.ToString(), notesPre[_point.type - 1]).GetComponent<MusicPoint>();
				_note.rt.anchoredPosition = new Vector2(_point.runway == 1 ? leftArea.transform.localPosition.x : rightArea.transform.localPosition.x, down - _note.rt.rect.height * _note.rt.localScale.y / 2);
				_note.type = _point.type;
				// The distance to leftArea's height is divided by dur/fixedDeltaTime steps, so the
				// note arrives at pointTime, e.g. dur 1.5 with fixedDeltaTime 0.02 gives 75 steps.
				_note.speed = (-_note.rt.localPosition.y + leftArea.transform.localPosition.y) / (_point.dur / Time.fixedDeltaTime);
				_note.runWay = _point.runway;
				(_point.runway == 1 ? leftItems : rightItems).Add(_note);
			}

			for (int i = 0; i < leftItems.Count; i++)
			{
				leftItems[i].rt.localPosition = leftItems[i].rt.localPosition + Vector3.up * leftItems[i].speed;
			}

			for (int i = 0; i < rightItems.Count; i++)
			{
				rightItems[i].rt.localPosition = rightItems[i].rt.localPosition + Vector3.up * rightItems[i].speed;
			}

			// timeline advances one fixed step per loop, and once it reaches timeTotal OnComplete
			// destroys the pools and fires onComplete.
			yield return new WaitForFixedUpdate();
			timeline += Time.fixedDeltaTime;
		}

		OnComplete();
	}
}
