/*
 * Holds shared dialog settings: the font and click sound read by the dialogs and writers, and the
 * text width.
 */
using UnityEngine;

public class SayDialogComonpent : GameFrameworkComponent
{
    public const int preferredWidth = 165;
    public Font font;
    public AudioClip click;
}
