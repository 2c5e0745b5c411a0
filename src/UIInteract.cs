/*
 * A UI item whose action runs the same roleID_startPart flow as ItemInteract, without moving the
 * player.
 */
using UnityEngine;

public class UIInteract : MonoBehaviour
{
    //角色
    public string roleID;
    //新剧情
    public string startPart;
    //是否可交互
    public bool canInteract;

    private Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void PreTask()
    {
        canInteract = true;
    }

    public void OnAct()
    {
        // An empty startPart runs just roleID, for example "cat" instead of "cat_2".
        string sID = roleID + (startPart != "" ? "_" + startPart : "");
        GameEntry.Chapters.curChapters.flowchart.DoFlow(sID);
    }
}
