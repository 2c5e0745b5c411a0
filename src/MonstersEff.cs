/*
 * Plays one effect held in the first child. Run shows the effect and, when the flags are set,
 * triggers the game's hand animation or restarts a DOTween animation from the local origin. The
 * child's MonstersEffEvent calls back into OnComplete, which hides the effect and invokes
 * onComplete. ShowShadow instead pulses an Image and finishes the effect itself after two seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MonstersEff : MonoBehaviour
{
    public MonstersGame game;
    public bool HandAnim;
    public bool dotween;
    public MonstersType type;
    Transform eff;
    MonstersEffEvent effEvent;

    public Action onComplete;
    private void Awake()
    {
        eff = transform.GetChild(0);
        effEvent = eff.GetComponent<MonstersEffEvent>();
        effEvent.onComplete = OnComplete;
    }

    public void Run(){
        UtilsGameObject.SetActive(eff, true);
        if(HandAnim){
            game.handAnim.SetTrigger("run");
        }
        if(dotween){
            transform.localPosition = Vector3.zero;
            GetComponent<DOTweenAnimation>().DORestart();
        }
    }

    public void OnComplete(){

        UtilsGameObject.SetActive(eff, false);
        onComplete?.Invoke();
    }

    Image shadow;
    Tween tween;
    public void ShowShadow(Image _shadow)
    {
        shadow = _shadow;
        shadow.color = UtilsColor.GetColor("FFD466", 0);
        // Fades alpha to 0.2 over 0.2 s with infinite loops, so the tween never completes by
        // itself and ShadowComplete has to kill it.
        tween = shadow.DOFade(0.2f, 0.2f).SetLoops(-1).SetEase(Ease.Linear).OnComplete(()=>{});
        
        eff.GetComponent<Animator>().SetTrigger("run");
        StartCoroutine(ShadowComplete());
    }
    IEnumerator ShadowComplete(){
        yield return new WaitForSeconds(2);
        // Alpha goes back to 0 before the kill, and OnComplete then hides the effect and fires
        // onComplete, just as the animation-driven path does.
        shadow.color = UtilsColor.GetColor("FFD466", 0);
        tween.Kill();
        OnComplete();
    }
}
