/*
 * Component added through the UI/UIBtnSound menu; OnPlay has an empty body.
 */
using DG.Tweening;
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;

[AddComponentMenu("UI/UIBtnSound")]
public class UISound : MonoBehaviour
{
    public void OnPlay()
    {
       
    }

  
}
