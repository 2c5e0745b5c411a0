/*
 * Swings a group of animators between idle and wind: each period is drawn from its own range, and
 * the animators' "fast" bool is flipped when the period ends.
 */
using System.Collections.Generic;
using UnityEngine;

//摇摆
public class ItemAnimWind : MonoBehaviour
{
    public List<Animator> animator;
    //发呆区域
    [SerializeField]
    public NumArea idle;
    //刮风区域
    [SerializeField]
    public NumArea wind;
    //动作时间
    public float cdtime;
    //动作间隔
    public float cd;

    private AnimType type;

    private void Start()
    {
        // type starts as idle, its default, so the first period is drawn from the idle range.
        cd = idle.GetRandom();
        cdtime = 0;
    }

    public void ChangeAnim()
    {
        // Leaving idle turns "fast" on and starts a wind period; leaving wind turns it off and
        // starts an idle period.
        bool fast = type == AnimType.idle;
        foreach (var ani in animator)
        {
            ani.SetBool("fast", fast);
        }
        type = fast ? AnimType.wind : AnimType.idle;
        cd = (fast ? wind : idle).GetRandom();
        cdtime = 0;
    }

    private void Update()
    {
        cdtime += Time.deltaTime;
        if (cdtime >= cd)
        {
            ChangeAnim();
        }
    }

    private enum AnimType
    {
        idle,
        wind
    }
}
