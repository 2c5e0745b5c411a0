/*
 * Once the scene has loaded, looks up the scene's global 2D light by object name and keeps it.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class Light2DComponent : GameFrameworkComponent
{
    public Light2D globalLight;

    public void AfterSceneLoad()
    {
        globalLight = GameObject.Find("GlobalLight2D").GetComponent<Light2D>();
    }
}
