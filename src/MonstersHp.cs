using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Health is an integer from maxHp down to 0; the bar turns from green to amber at or below 60
/// percent fill.
/// </summary>
public class MonstersHp : MonoBehaviour
{
	public Image hplabel;
	public Text hptext;

	private int hp = 10;
	private int maxHp = 10;

	public void Awake()
	{
		if (hptext != null)
		{
			hptext.text = string.Format("{0}/ {1}", hp, maxHp);
		}
		hplabel.color = UtilsColor.GetColor("469F3C");
		hplabel.fillAmount = 1;
	}

	/// <summary>
	/// _hp is the amount lost. For example 10 - 3 = 7 gives a 0.7 fill; damage beyond the current
	/// value clamps to 0.
	/// </summary>
	public void Run(int _hp, Action _callback)
    {
		int _num = hp - _hp;
		if (_num < 0)
		{
			_num = 0;
		}

		if (hptext != null)
		{
			// The text tween writes back into hp, so the next Run subtracts from the shown value;
			// without hptext, hp takes the new value at once.
			DOTween.To(() => hp, x => { hp = x; hptext.text = string.Format("{0}/ {1}", hp, maxHp); }, _num, 1);
		}
		else
		{
			hp = _num;
		}
		hplabel.DOFillAmount((float)_num / maxHp, 1).SetEase(Ease.Linear).OnUpdate(() =>
		{
			if (hplabel.fillAmount > 0.6)
			{
				hplabel.color = UtilsColor.GetColor("469F3C");
			}
			else
			{
				hplabel.color = UtilsColor.GetColor("D19D05");
			}
		}).OnComplete(() =>
		{
			_callback?.Invoke();
		});
	}
}
