/*
 * Singleton that Awake registers as inst. NewGame resets the game point and save data, then opens
 * the game UI and starts chapter "00"; ContinueGame does the same without the reset.
 */
using Fungus;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class GameManager : MonoBehaviour
{
    public static GameManager inst;
    public Transform mainScene;

    void Awake()
    {
        inst = this;
    }

    public void NewGame()
    {
        OkSDK.inst.SetGamePoint("0");
        GameEntry.DataSave.NewGame();
        GameEntry.UI.OpenUIForm(UIFormId.UIGame);
        GameEntry.Chapters.StartChapters("00");
    }

    public void ContinueGame()
    {
        GameEntry.UI.OpenUIForm(UIFormId.UIGame);
        GameEntry.Chapters.StartChapters("00");
    }
}
