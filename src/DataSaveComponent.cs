/*
 * Keeps save data as a serializable DataSave object and stores it as JSON under the PlayerPrefs
 * key "PlayerData". Load must run before HasData or GetPlotPoint, since both dereference
 * m_dataSave; any failure while loading falls back to a fresh DataSave. SetPlotPoint writes
 * through to PlayerPrefs at once, and Save runs again when the application quits.
 */
using System;
using UnityEngine;




/// <summary>
/// 存档数据
/// </summary> 
[Serializable]
public class DataSave
{
    /// <summary>
    /// 当前剧情点
    /// </summary>
    public int plotPonit;
    /// <summary>
    /// 当前场景
    /// </summary>
    public int curScene;
    /// <summary>
    /// 构造方法
    /// </summary>
    public DataSave()
    {
        plotPonit = 0;
        curScene = 1;
        // 初始化保存的内容
    }
    /// <summary>
    /// 保存当前的步骤
    /// </summary>
    public void SetPlotPoint(int _plotPoint)
    {
        plotPonit = _plotPoint;
    }

    /// <summary>
    /// 是否有存档
    /// </summary>
    public bool hasData
    {
        get
        {
            // A save counts as existing only when the plot point is above zero, so a save whose
            // step has wrapped back to 0 looks the same as a new game.
            return plotPonit > 0;
        }
    }
}



/// <summary>
/// 数据保存组件类
/// </summary>
[DisallowMultipleComponent]
[AddComponentMenu("Game Framework/Data Save")]
public class DataSaveComponent : GameFrameworkComponent
{
    [SerializeField]
    public DataSave m_dataSave;

    /// <summary>
    /// 从手机文件加载数据
    /// </summary>
    public void Load()
    {
        try
        {

            string player_data_json = PlayerPrefs.GetString("PlayerData");
            Debug.Log("-------------LoadPlayer------------\n" + player_data_json);
            if (string.IsNullOrEmpty(player_data_json))
            {

                m_dataSave = new DataSave();
                // Throwing here sends the empty case into the catch, which logs a warning and
                // assigns a new DataSave again.
                throw new Exception("player_data is empty");
            }

            // JsonUtility matches fields by name, so the stored JSON must use the plotPonit
            // spelling for the value to load.
            m_dataSave = JsonUtility.FromJson<DataSave>(player_data_json);
        }
        catch (Exception e)
        {
            Debug.LogWarning("--------------LoadPlayer Exception--------" + e.Message);

            m_dataSave = new DataSave();
        }
    }

    /// <summary>
    /// 保存当前的数据信息
    /// </summary>
    public void Save()
    {
        // Nothing is written until Load or NewGame has assigned m_dataSave.
        if (m_dataSave == null)
        {
            return;
        }
        string player_data_json = JsonUtility.ToJson(m_dataSave);
        Debug.Log("--------SavePlayer_data----------\n" + player_data_json);

        PlayerPrefs.SetString("PlayerData", player_data_json);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// 開啟新的游戏
    /// </summary>
    public void NewGame()
    {
        // The stored JSON is overwritten with the defaults, plot point 0 and scene 1, straight
        // away.
        m_dataSave = new DataSave();
        Save();
    }


    /// <summary>
    /// 是否有存档
    /// </summary>
    public bool HasData()
    {
        return m_dataSave.hasData;
    }

    /// <summary>
    /// 设置剧情点
    /// </summary>
    public void SetPlotPoint(int _plotPoint)
    {
        m_dataSave.SetPlotPoint(_plotPoint);
        Save();
    }
    /// <summary>
    /// 获取剧情点
    /// </summary>
    public int GetPlotPoint()
    {
        return m_dataSave.plotPonit;
    }

    /// <summary>
    /// 应用程序退出时调用
    /// </summary>
    private void OnApplicationQuit()
    {
        Save();
    }
}
