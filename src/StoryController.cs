/*
 * Starts a story once, when any 2D collider enters this trigger. It sets the storyKey boolean on
 * the current chapter's flowchart and, if moveToPos is set, moves the player there and runs the
 * bolck block.
 */
using UnityEngine;

public class StoryController : MonoBehaviour
{
    bool isStory = false;
    public string storyKey;
    public Transform moveToPos;
    public string bolck;
    

    void OnTriggerEnter2D(Collider2D collision)
    {
        // isStory is never reset here, so only the first entry by any collider has an effect.
        if(!isStory){
            isStory = true;
            GameEntry.Chapters.curChapters.flowchart.SetBoolVar(storyKey, true);
            if(moveToPos != null){
                StartCoroutine(GameEntry.Chapters.curChapters.flowchart.MoveToPos(moveToPos, bolck));
            }
        }
        
    }
}
