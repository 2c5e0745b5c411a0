/*
 * Places the player when a scene is entered and starts the walk-in, unless the chapter plot takes
 * over the scene change. The scene camera is bounded by this object's PolygonCollider2D.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneController : MonoBehaviour
{
    public Constant.Scene scene;
    public List<ExitInteract> exits;
    public ScenePlot scenePlot;

    public void OnSceneEnter(string enterID)
    {
        // exits must not be empty: the first exit is the fallback, and the last exit with a
        // matching id wins because the loop does not break.
        ExitInteract exitInteract = exits[0];
        GameEntry.CM.SetBorder(transform.GetComponent<PolygonCollider2D>());
        for (int i = 0; i < exits.Count; i++)
        {
            if (exits[i].exitID == enterID)
            {
                exitInteract = exits[i];
            }
        }
        // The player's Y stays frozen during placement and the wait, and is released in InScene.
        GameEntry.Player.controller.rb2d.constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionY;
        GameEntry.Player.SetPos(exitInteract.transform.position);
        // A true result means the chapter plot handles this scene, so the game UI and walk-in are
        // skipped.
        if (!GameEntry.Chapters.curChapters.chaptersPlot.OnPlotChangeScene(this))
        {
            UIGame.inst.ShowGame();
            StartCoroutine(InScene(exitInteract));
        }
    }

    IEnumerator InScene(ExitInteract exit)
    {
        // After a one-second pause, the shadow fades out over one second, and the player walks in,
        // getting control back when the walk ends.
        yield return new WaitForSeconds(1);
        UIGame.inst.HideShadow(1);
        GameEntry.Player.controller.rb2d.constraints = RigidbodyConstraints2D.FreezeRotation;
        exit.InScene();
    }

    public void OnSceneExit()
    {
        gameObject.SetActive(false);
    }
}
