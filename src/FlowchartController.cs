/*
 * Connects a Fungus Flowchart on the same GameObject to the player. It starts named blocks,
 * records through isFlowing whether one is running, and exposes player animation, control and
 * visibility calls to flowchart commands. isFlowing is set by OnFlowStart and cleared only when
 * OnFlowEnd is called. The player and its controller are read from GameEntry.Player on every
 * access.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Fungus;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 角色交互
/// </summary>
public class FlowchartController : MonoBehaviour
{
    private Flowchart flowchart;
    private Character playerChar;
    public bool isFlowing;



    PlayerController playerController{get{return GameEntry.Player.controller;}}
    Transform player{get{return GameEntry.Player.player;}}


    private void Awake()
    {
        playerChar = GetComponent<Character>();
        flowchart = GetComponent<Flowchart>();
    }

    public void OnFlowStart(string _block)
    {
        // Unknown block names are ignored, and isFlowing is left unchanged.
        if(!flowchart.HasBlock(_block)) return;
        flowchart.ExecuteBlock(_block);
        isFlowing = true;
    }

    public void OnFlowEnd()
    {
        isFlowing = false;
    }
    
    /// <summary>
    /// 播放Flow流程
    /// </summary>
    /// <param name="block"></param>
    public void DoFlow(string block){
        // An empty block name means there is nothing to play.
        if(block == ""){
            return;
        }
        OnFlowStart(block);
    }

    #region player
    
    public void DoFlowItem(string block){

        // The player is put into the think state before the block starts, even when the block name
        // is empty or unknown.
        playerController.state = PlayerState.think;
        
        DoFlow(block);
    }
    public void DoFlowPlayer(string block){
        // Player blocks use the fixed prefix 1000001 plus an underscore, so block "a" runs
        // "1000001_a".
        DoFlow(1000001 + "_" + block);
    }

    public void ChangeThink(){
        playerController.state = PlayerState.think;
    }
    public void ChangeTalk(){
        playerController.state = PlayerState.talk;
    }

    public void OpenBackpack(){
        Debug.Log("打开背包");
    }

    public void SetBoolVar(string key, bool flag){
        flowchart.SetBooleanVariable(key, flag);
    }
    public void SetAnimBool(string key, bool flag)
    {
        // The guard lets flowchart commands run while no player controller exists.
        if(playerController == null) return;
        playerController.SetAnimBool(key, flag);
    }
    public void SetAnimTrigger(string key)
    {
        if(playerController == null) return;
        playerController.SetAnimTrigger(key);
    }

    public void ChangePlayerAnimation(string anim)
    {
        if(playerController == null) return;
        playerController.ChangeAnim(anim);
    }

    public void CanPlayerController(bool flag)
    {
        if(playerController == null) return;
        playerController.CanController(flag);
    }

    public void HidePlayer(bool flag)
    {
        if(player == null) return;
        player.gameObject.SetActive(flag);
    }

    public IEnumerator MoveToPos(Transform pos, string block)
    {
        // The target position is passed twice, and the player-prefixed block runs from the
        // callback handed to MoveToPos.
        yield return playerController.MoveToPos(pos.position, pos.position, ()=>{
            DoFlowPlayer(block);
        });
    }

    #endregion
}
