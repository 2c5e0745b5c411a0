using System;

public enum FingerGuessType
{
    shitou,
    jiandao,
    bu,
}

/// <summary>
/// 猜拳: the three hand buttons call Run with the hand's number.
/// </summary>
public class FingerGuessGame : MiniGame
{
    public Action<FingerGuessType> onComplete;

    public void Run(int type)
    {
        OnEnd();
        onComplete?.Invoke((FingerGuessType)type);
    }
}
