/*
 * Base class for a mini game whose playable content is the child named "Game": OnInit shows that
 * child and OnEnd hides it, and subclasses may override both. MiniGameController registers each
 * mini game under its type value.
 */
using UnityEngine;

public class MiniGame : MonoBehaviour
{
    public MiniGameType type;

    [HideInInspector]
    public Transform game;

    void Awake()
    {
        game = transform.Find("Game");
    }

    public virtual void OnInit(){
        UtilsGameObject.SetActive(game, true);
    }
    public virtual void OnEnd(){
        UtilsGameObject.SetActive(game, false);
    }
}

public enum MiniGameType
{
    music,
}
