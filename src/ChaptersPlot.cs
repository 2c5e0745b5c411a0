/*
 * Tracks progress through an ordered list of Plot entries, using step as the index.
 * OnPlotChangeScene fires the scene's plot when the current entry is a scene-type entry for the
 * scene being entered. OnPlotComplete reports the entry's point, advances step and saves it.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 剧情节点
/// </summary>
[System.Serializable]
public class Plot {
    public PlotType type;
    public Constant.Scene scene;
    public BoxCollider2D trigger;
    public string point;
}
public class ChaptersPlot : MonoBehaviour {
    public int step = 0;

    [SerializeField]
    public List<Plot> plots;

    // 检查剧情
    public bool OnPlotChangeScene(SceneController controller){
        if(plots == null || plots.Count <= step) return false;

        if(plots[step].type == PlotType.scene && plots[step].scene == controller.scene){

            controller.scenePlot.OnPlot();
            return true;
        }

        return false;
    }

    // 剧情结束
    public void OnPlotComplete(){
        OkSDK.inst.SetGamePoint(plots[step].point);


        step ++;
        // Step wraps to 0 after the last entry; with 3 plots, step 2 becomes 0, and the saved 0 is
        // what DataSave.hasData reads as no save.
        if(step >= plots.Count){
            step = 0;
        }
        GameEntry.DataSave.SetPlotPoint(step);
    }
}

public enum PlotType {
    scene,
}
