/*
 * Moves the player between three areas behind a fade. Each To method ignores the call while a
 * transition is running or when the target is already current. Change fades the shadow in over 1
 * second, swaps which area is active, points the Cinemachine confiner at the new area's
 * PolygonCollider2D and places the player, then fades back out over 1 second. Player control is
 * off and isOn stays true for the whole two seconds.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.U2D;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;
using Cinemachine;
public class TestScene : MonoBehaviour
{
    public Transform player;
    public Image shadow;
    /// <summary>
    /// Must hold an area before the first Change, because the fade callback deactivates it.
    /// </summary>
    public Transform curTf;
    public Transform caihuadi;
    public Transform lifadian;
    public Transform lifajie;
    public CinemachineVirtualCamera cm;
    public bool isOn = false;
    public void ToCaihuadi()
    {
        if (isOn) return;
        if (curTf == caihuadi) return;
        Change(caihuadi, new Vector3(0, -0.8146274f, 0));
    }

    public void ToLifadian()
    {
        if (isOn) return;
        if (curTf == lifadian) return;
        Change(lifadian, new Vector3(0, -0.7146426f, 0));
    }
    public void ToLifajie()
    {
        if (isOn) return;
        if (curTf == lifajie) return;
        Change(lifajie, new Vector3(0, -1.214583f, 0));
    }
    /// <summary>
    /// Change does not check isOn, so only the To methods stop overlapping transitions.
    /// </summary>
    public void Change(Transform tf,Vector3 pos)
    {
        isOn = true;
        GameEntry.Player.controller.CanController(false);
        shadow.DOFade(1, 1).SetEase(Ease.InSine).OnComplete(() =>
        {
            curTf.gameObject.SetActive(false);
            curTf = tf;
            curTf.gameObject.SetActive(true);
            // Needs a CinemachineConfiner on cm and a PolygonCollider2D on each area.
            cm.GetComponent<CinemachineConfiner>().m_BoundingShape2D = curTf.GetComponent<PolygonCollider2D>();
            // pos is an absolute world position, not an offset within the area.
            player.position = pos;
            shadow.DOFade(0, 1).SetEase(Ease.InSine).OnComplete(() =>
            {
                GameEntry.Player.controller.CanController(true);
                isOn = false;
            });
        });
    }
}
