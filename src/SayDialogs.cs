/*
 * A Fungus say dialog that lays itself out from shared settings, and shows its panel and tips only
 * while a line is being written. It reports appear and disappear through OnAppear, which
 * RoleController uses for the talk animation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Fungus;

public class SayDialogs : SayDialog
{
    public Action<bool> OnAppear;
    public Image panel;
    public Transform tips;
    public Writers writers;

    protected override void Awake()
    {
        base.Awake();

        // Without the shared component, the font already on storyText is kept.
        if (GameEntry.SayDialog != null)
        {
            storyText.font = GameEntry.SayDialog.font;
        }
        storyText.lineSpacing = 1.1f;
        storyText.fontSize = 16;
        // A fixed preferred width makes long lines wrap at 165 units.
        storyText.GetComponent<LayoutElement>().preferredWidth = SayDialogComonpent.preferredWidth;
        panel = transform.Find("Panel").GetComponent<Image>();
        tips = transform.Find("tips");
        LayoutGroup layoutGroup = transform.Find("Panel").GetComponent<VerticalLayoutGroup>();
        layoutGroup.padding.left = 13;
        layoutGroup.padding.right = 20;
        //小三角
        RectTransform continueIcon = storyText.transform.Find("Continue").GetComponent<RectTransform>();
        // The continue icon is anchored to the bottom-right corner, inset 6.8 from the right edge,
        // and then given a 5 by 6 size.
        continueIcon.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, 0);
        continueIcon.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, 6.8f, 0);
        continueIcon.sizeDelta = new Vector2(5, 6);
        continueIcon.localScale = Vector3.one;
    }

    public override void Say(string text, bool clearPrevious, bool waitForInput, bool fadeWhenDone, bool stopVoiceover, bool waitForVO, AudioClip voiceOverClip, Action onComplete)
    {
        panel.gameObject.SetActive(true);
        if (tips != null)
        {
            tips.gameObject.SetActive(true);
        }
        if (writers != null)
        {
            // Resetting the writer first keeps an earlier key press from skipping this line.
            writers.OnShow();
        }
        OnAppear?.Invoke(true);
        StartCoroutine(DoSay(text, clearPrevious, waitForInput, fadeWhenDone, stopVoiceover, waitForVO, voiceOverClip, () =>
        {
            // The listener hears the end before the Fungus completion runs, and the panel hides
            // after it.
            OnAppear?.Invoke(false);
            onComplete.Invoke();
            panel.gameObject.SetActive(false);
            if (tips != null)
            {
                tips.gameObject.SetActive(false);
            }
        }));
    }
}
