/*
 * Registers each child MiniGame by its type in Start so that GetGame can look it up.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameController : MonoBehaviour
{
    public Dictionary<MiniGameType, MiniGame> minigames = new Dictionary<MiniGameType, MiniGame>();
    public void Start()
    {
        for(int i = 0; i < transform.childCount; i++){
            var game = transform.GetChild(i).GetComponent<MiniGame>();
            // The first child of a given type wins; later duplicates are skipped instead of
            // throwing.
            if(!minigames.ContainsKey(game.type)){
                minigames.Add(game.type, game);
            }
        }
    }

    public MiniGame GetGame(MiniGameType type){
        // The indexer throws KeyNotFoundException for a type with no registered child, including
        // any call made before Start.
        return minigames[type];
    }
}
