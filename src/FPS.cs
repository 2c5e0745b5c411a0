/*
 * Caps the frame rate at 60 on start and draws a smoothed frames-per-second readout in the
 * top-left corner on every OnGUI pass.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    private float deltaTime = 0.0f;

    void Start()
    {
        SetFPS();
    }

    private void SetFPS()
    {
        Application.targetFrameRate = 60;
    }
        
    void Update()
    {
        // This is a moving average: each frame moves deltaTime 10% toward the unscaled frame time,
        // so 0.02 moving toward 0.01 becomes 0.019. The readout therefore ignores Time.timeScale
        // and changes smoothly.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        // Font size is 4% of screen height with integer division, so a 1080 px screen gives 43 and
        // a label rect 21 px tall.
        style.fontSize = h * 2 / 50;
        style.normal.textColor = Color.white;
        float fps = 1.0f / deltaTime;
        string text = string.Format("({0:0.} fps)", fps);
        GUI.Label(rect, text, style);

    }
}
