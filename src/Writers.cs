using Fungus;
using UnityEngine;

/// <summary>
/// Writers lets dialogs clear Fungus's inputFlag before a new line, so an earlier press is not
/// carried into it. WritersAudio takes its typing sound from the shared dialog settings, which must
/// exist when it wakes.
/// </summary>
public class Writers : Fungus.Writer
{
    public void OnShow()
    {
        inputFlag = false;
    }
}

public class WritersAudio : Fungus.WriterAudio
{
    protected override void Awake()
    {
        soundEffect = GameEntry.SayDialog.click;
    }
}
