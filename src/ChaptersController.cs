/*
 * Holds one chapter's scenes, keyed by the Constant.Scene value of each SceneController under the
 * child named "Scene", and tracks the interactable the player currently stands in. OnRun maps the
 * saved plot step to a starting scene. GoToScene then runs a coroutine that shows a shadow, exits
 * the old scene, sets the camera border from the new scene's PolygonCollider2D, switches roles and
 * enters the new scene. OnInteractEnter and OnInteractExit keep curInteract in step with the UI
 * prompt, and DoInteract uses it up.
 */
using System.Collections;
using System.Collections.Generic;
using Fungus;
using UnityEngine;

public class ChaptersController : MonoBehaviour
{

    public FlowchartController flowchart;
    public Dictionary<Constant.Scene, SceneController> sceneList;
    public SceneController curScene;
    public MiniGameController miniGame;
    public RoleManager roleManager;
    public Interact curInteract;
    public ChaptersPlot chaptersPlot;


    public Constant.Scene startScene;

    void Awake()
    {
        sceneList = new Dictionary<Constant.Scene, SceneController>();
        var scene = transform.Find("Scene");

        for(int i = 0; i < scene.childCount; i++){
            var c = scene.GetChild(i).GetComponent<SceneController>();
            // Dictionary.Add throws if two children report the same scene value.
            sceneList.Add(c.scene, c);
        }
    }

    public void OnRun(int _plot)
    {
        // The starting scene is the plot step plus one, so step 0 starts Constant.Scene value 1
        // and step 2 starts value 3; the entry point is always "01".
        startScene = (Constant.Scene)(_plot + 1);
        chaptersPlot.step = _plot;
        this.GoToScene(startScene, "01");

        if(!GameEntry.inst.isTest){
            // init camera follow player
            GameEntry.CM.SetFollow(GameEntry.Player.player);
            // init  role
            flowchart.GetComponent<Fungus.Character>().SetSayDialog = GameEntry.Player.sayDialog;
        }
    }

    /// <summary>
    /// 执行交互
    /// </summary>
    public void DoInteract(){
        // Clearing curInteract after OnAct means another call does nothing until a new
        // OnInteractEnter.
        if(curInteract == null) return;

        curInteract.OnAct();
        curInteract = null;
    }

    /// <summary>
    /// 是否是当前交互
    /// </summary>
    public bool IsCurInteract(Interact interact){
        return curInteract == interact;
    }

    /// <summary>
    /// 进入交互区域
    /// </summary>
    public void OnInteractEnter(Interact interact)
    {
        curInteract = interact;
        UIGame.inst.ShowHideInteract(true, (float)interact.type);
    }

    /// <summary>
    /// 退出交互区域
    /// </summary>
    public void OnInteractExit(Interact interact)
    {
        // Only the current interactable may clear it, so leaving an older, overlapping area does
        // not hide the prompt for a newer one.
        if(curInteract != interact) return;

        curInteract = null;
        UIGame.inst.ShowHideInteract(false, 1f);
    }

    /// <summary>
    /// 章节结束
    /// </summary>
    public void OnChapterEnd(){
        GameEntry.UI.OpenUIForm(UIFormId.UIEnd);
    }
    /// <summary>
    /// 切換場景
    /// </summary>
    public void GoToScene(Constant.Scene scene, string enterID){
        // A scene that is not among the children is ignored, and curScene stays as it was.
        if(!sceneList.ContainsKey(scene)) return;
        StartCoroutine(ChangeScene(scene, enterID));
    }

    /// <summary>
    /// 切换
    /// </summary>
    IEnumerator ChangeScene(Constant.Scene scene, string enterID){
        // 阴影
        yield return UIGame.inst.ShowShadow();

        if(curScene != null){
            // 退出当前场景
            curScene.OnSceneExit();
        }
        // The previous scene is exited before curScene is reassigned, so OnSceneExit runs on the
        // old scene; on the first change there is none to exit.
        curScene = sceneList[scene];
        GameEntry.CM.SetBorder(curScene.GetComponent<PolygonCollider2D>());
        curScene.gameObject.SetActive(true);

        // 進入場景
        roleManager.ChangeScene(scene);
        curScene.OnSceneEnter(enterID);
    }
    /// <summary>
    /// 获取当前场景中的npc
    /// </summary>
    public RoleController GetRoleController(RoleID role){
        return roleManager.GetRoleController(role);
    }
}
