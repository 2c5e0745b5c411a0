/*
 * Starts a chapter either by reactivating a Transform cached in chaptersList or by instantiating
 * the prefab loaded from Resources at "Chapter/Chapter" plus the key. It then parents the chapter
 * under the "Chapters" object and passes the saved plot point to that chapter's
 * ChaptersController. AfterSceneLoad must run before StartChapters, because it is what sets the
 * chapter parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChaptersComonpent : GameFrameworkComponent {
    public Transform chapter;
    public Dictionary<string, Transform> chaptersList = new Dictionary<string, Transform>();

    public ChaptersController curChapters;
    public ChaptersPlot plot;

    public void CleanChapters(){
        Destroy(curChapters.gameObject);
    }

    public void StartChapters(string key)
    {
        Transform tf = null;
        if(chaptersList.ContainsKey(key)){
            tf = chaptersList[key];
            tf.gameObject.SetActive(true);
        }else
        {
            // Nothing in this method adds to chaptersList, so a newly instantiated chapter is not
            // cached here; for example, key "1" loads "Chapter/Chapter1" every time.
            tf = (Instantiate(Resources.Load("Chapter/Chapter"+key)) as GameObject).transform;
        }
        if(tf != null){
            tf.SetParent(chapter);
            curChapters = tf.GetComponent<ChaptersController>();
            plot = tf.GetComponent<ChaptersPlot>();
            curChapters.OnRun(GameEntry.DataSave.GetPlotPoint());
        }
        GameEntry.Player.ShowHidePlayer(true);
    }

    public void AfterSceneLoad(){
        chapter = GameObject.Find("Chapters").transform;
    }
}
