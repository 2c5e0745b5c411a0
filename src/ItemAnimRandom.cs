/*
 * Plays weighted random animator triggers on an object after a random idle time, waiting for an
 * animation event before timing the next one. NumArea gives the integer range for that time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct NumArea
{
    public int min;
    public int max;

    public int GetRandom()
    {
        // The int overload of Random.Range excludes max, so min 3 and max 6 gives 3, 4 or 5.
        return UnityEngine.Random.Range(min, max);
    }
}


public class ItemAnimRandom : MonoBehaviour
{
    [HideInInspector]
    public Animator animator;
    [SerializeField]
    //随机动画区域
    public NumArea intervalArea;
    [SerializeField]
    //动画触发
    public List<AnimTrigger> animTriggers;

    //间隔
    public float time;
    public float curInterval;

    private bool isOn;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void Start()
    {
        curInterval = intervalArea.GetRandom();
    }

    /// <summary>
    /// Expected to be called when a triggered animation ends; it resumes the idle timer with a
    /// fresh interval.
    /// </summary>
    public void AnimComplete()
    {
        isOn = false;
        curInterval = intervalArea.GetRandom();
    }


    public void ChangeAnim()
    {
        // The blends act as ascending cumulative percentages: with blends 30 and 100, a roll of 1
        // to 30 picks the first trigger and 31 to 100 the second.
        int random = UnityEngine.Random.Range(1, 101);
        for (int i = 0; i < animTriggers.Count; i++)
        {
            if (random <= animTriggers[i].blend)
            {
                isOn = true;
                time = 0;
                animator.SetTrigger(animTriggers[i].trigger);
                return;
            }
        }
        // When no blend covers the roll, the timer restarts with the same interval, because only
        // AnimComplete draws a new one.
        isOn = false;
        time = 0;
    }

    private void Update()
    {
        // While a triggered animation plays, the timer is paused until AnimComplete clears isOn.
        if (isOn)
        {
            return;
        }

        time += Time.deltaTime;
        if (time > curInterval)
        {
            ChangeAnim();
        }
    }
}

[Serializable]
public class AnimTrigger
{
    public string trigger;
    public int blend;
}
