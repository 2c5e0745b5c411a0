/*
 * Serves as a static service locator. Awake publishes the instance, and Start copies each
 * framework component from GameBase into static fields and loads saved data and sound settings.
 * Outside test mode, Start then loads the "Game" scene additively and opens the main UI. Once that
 * scene is active, AfterSceneLoad lets the camera, player, chapters and dog components find their
 * scene objects. InitCustomComponents must run before anything reads the static fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
public class GameEntry : MonoBehaviour
{
    public static DataSaveComponent DataSave;
    public static UIComponent UI;

    public static CameraComponent CM;
    public static PoolsComponent Pools;
    public static LoadResourcesComponent LoadResources;
    public static AnimationCurveComponent AnimationCurve;
    public static AnimatorComponent Animator;

    public static SoundComonpent Sound;
    public static PlayerComonpent Player;
    public static ChaptersComonpent Chapters;
    public static SayDialogComonpent SayDialog;
    public static DogComonpent Dog;
    public static GameEntry inst;

    [Header("是否测试模式")]
    public bool isTest = false;


    [Header("是否摇杆")]
    public bool isJoystick = true;

    AsyncOperation async;

    private void InitCustomComponents()
    {
        DataSave = GameBase.GetComponent<DataSaveComponent>();
        UI = GameBase.GetComponent<UIComponent>();
        CM = GameBase.GetComponent<CameraComponent>();
        Pools = GameBase.GetComponent<PoolsComponent>();
        LoadResources = GameBase.GetComponent<LoadResourcesComponent>();
        AnimationCurve = GameBase.GetComponent<AnimationCurveComponent>();
        Animator = GameBase.GetComponent<AnimatorComponent>();

        Sound = GameBase.GetComponent<SoundComonpent>();
        Player = GameBase.GetComponent<PlayerComonpent>();
        Chapters = GameBase.GetComponent<ChaptersComonpent>();
        SayDialog = GameBase.GetComponent<SayDialogComonpent>();
        Dog = GameBase.GetComponent<DogComonpent>();
    }

    private void LoadData()
    {
        DataSave.Load();
        Sound.Load();
    }

    public void AfterSceneLoad()
    {
        CM.AfterSceneLoad();
        Player.AfterSceneLoad();
        Chapters.AfterSceneLoad();
        Dog.AfterSceneLoad();
    }

    private System.Collections.IEnumerator LoadScene()
    {
        async = SceneManager.LoadSceneAsync("Game", LoadSceneMode.Additive);
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            // Unity holds progress at 0.9 while allowSceneActivation is false, so 0.9 means
            // loading has finished and activation can be allowed; the loop then waits frame by
            // frame until isDone.
            if(async.progress == 0.9f){
                async.allowSceneActivation = true;
            }
            yield return new WaitForEndOfFrame();
        }
        // This runs only after the scene is fully active, so lookups such as
        // GameObject.Find("Chapters") can find their objects.
        AfterSceneLoad();
    }

    private void Awake()
    {
        // Awake sets inst before Start runs, so the isTest flag can be read through
        // GameEntry.inst.
        inst = this;
    }
    private void Start()
    {
        InitCustomComponents();
        LoadData();
        // In test mode no scene is loaded and no UI is opened, so AfterSceneLoad is not called
        // from here.
        if (isTest)
        {

            return;
        }
        StartCoroutine(LoadScene());
        UI.OpenUIForm(UIFormId.UIMain);
    }


    /// <summary>
    /// 清空数据异常
    /// </summary>
    [ContextMenu("清空缓存")]
    void CleanPlayerData()
    {
        // Deletes the save JSON and a "MapData" key; the in-memory m_dataSave keeps its values
        // until the next Load.
        PlayerPrefs.DeleteKey("PlayerData");
        PlayerPrefs.DeleteKey("MapData");
    }

}
