/*
 * An exit whose action ends the current chapter instead of walking or changing scene.
 */
using UnityEngine;

public class ChapterEnd : ExitInteract
{
    public override void OnAct()
    {
        GameEntry.Chapters.curChapters.OnChapterEnd();
    }
}
