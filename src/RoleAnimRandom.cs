/*
 * Fires random animator triggers at random intervals. Update adds time unless the role is talking
 * or an animation is marked running, and calls ChangeAnim once time passes curInterval.
 * AnimComplete must be called afterwards to clear isOn and draw a new interval.
 */
using System.Collections.Generic;
using UnityEngine;

//狗随机动画配置
public class RoleAnimRandom : MonoBehaviour
{
    public RoleController controller;
    public Animator animator;
    [SerializeField]//区间
    public NumArea intervalArea;
    [SerializeField]//动画列表
    public List<AnimTrigger> animTriggers;
    public float time;
    public float curInterval;
    public bool isOn;
    void Start()
    {
        curInterval = intervalArea.GetRandom();
    }

    public void AnimComplete()
    {
        isOn = false;
        curInterval = intervalArea.GetRandom();
    }

    public void ChangeAnim()
    {
        // The upper bound is exclusive, so the roll is 1 to 100. The first trigger whose blend is
        // at or above the roll wins. With blends 30 and 70, a roll of 25 picks the first, 50 the
        // second, and 90 neither.
        int rand = Random.Range(1, 101);
        for (int i = 0; i < animTriggers.Count; i++)
        {
            if (rand <= animTriggers[i].blend)
            {
                isOn = true;
                time = 0;
                controller.isready = false;
                animator.SetTrigger(animTriggers[i].trigger);
                return;
            }
        }
        // On no match, time resets but curInterval stays, so the next try waits the same interval.
        isOn = false;
        time = 0;
    }

    void Update()
    {
        if (controller.istalk)
        {
            return;
        }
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
