using System;
using UnityEngine;

[AddComponentMenu("UI/UILocalizationSprite")]
public class UILocalizationSprite : MonoBehaviour
{
    /// <summary>
    /// Marker holding the image name for this object's localized sprite.
    /// </summary>
    public String imageName;

    // Start is called before the first frame update
    void Start()
    {

    }

}
