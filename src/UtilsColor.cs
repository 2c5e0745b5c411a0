/*
 * Converts a hex RGB string to a Color: "FF8000" gives red 1, green 128/255, blue 0 and alpha
 * 255/255; empty input gives an all-zero Color.
 */
using System.Globalization;
using UnityEngine;

public class UtilsColor
{
    /// <param name="color">RGB色号</param>
    /// <param name="alpha">透明度</param>
    /// <returns></returns>
    public static Color GetColor(string color, int alpha = 255)
    {
        if (string.IsNullOrEmpty(color)) return new Color();
        var i_color = int.Parse(color, NumberStyles.AllowHexSpecifier);
        var f = 255f;
        var blue = 0xff & i_color;
        var g = (0xff00 & i_color) >> 8;
        return new Color(((0xff0000 & i_color) >> 16) / f, g / f, blue / f, alpha / f);
    }
}
