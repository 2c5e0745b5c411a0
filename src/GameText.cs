/*
 * Text component that turns inline tags in assigned text into Unity rich text before display:
 * {c:hex}…{/c} becomes a color tag and {si:n}…{/si} a size tag. Setting text runs Parse, which
 * applies the color pass and then the size pass to its output, each through MatchRegex with a
 * TagMatch subclass that builds the replacement.
 */
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class GameText : Text
{
    private string _lastText = string.Empty;
    private int _lastSize = -1;
    private float _speed = 0.2f;
    /// <summary>
    /// Lazy groups with Singleline: group 1 is the parameter, group 2 the enclosed text up to the
    /// nearest closing tag, newlines included.
    /// </summary>
    private static readonly Regex _ColorRegex = new Regex(@"{c:(.+?)}(.+?){/c}", RegexOptions.Singleline);
    private static readonly Regex _SizeRegex = new Regex(@"{si:(.+?)}(.+?){/si}", RegexOptions.Singleline);
    private static readonly Regex _SpeedRegex = new Regex(@"{sp:(.+?)}(.+?){/sp}", RegexOptions.Singleline);

    private string _realString;

    public override string text
    {
        // Keeps the raw value and current font size, and shows the converted string, cached in
        // _realString.
        set
        {
            _lastText = value;
            _lastSize = fontSize;
            _realString = Parse(value);
            base.text = _realString;
        }
    }

    private IEnumerator Read()
    {
        yield return new WaitForSeconds(_speed);
    }

    private string Parse(string sourceString)
    {
        var resultStringBuilder = new StringBuilder();

        this.MatchRegex(_ColorRegex.Matches(sourceString), ref resultStringBuilder, sourceString, new TagMatchColor());
        // The size pass reads the color pass's output when it produced any, else the raw source.
        this.MatchRegex(_SizeRegex.Matches(resultStringBuilder.Length > 0 ? resultStringBuilder.ToString() : sourceString), ref resultStringBuilder, resultStringBuilder.Length > 0 ? resultStringBuilder.ToString() : sourceString, new TagMatchSize());

        // An empty builder means neither pass matched, since MatchRegex leaves sb untouched when
        // there are no matches.
        if (resultStringBuilder.Length > 0)
            return resultStringBuilder.ToString();
        else
            return sourceString;
    }

    /// <summary>
    /// Rebuilds the text by appending the plain text before each match, then its replacement. With
    /// no matches, sb is left as it was.
    /// </summary>
    public void MatchRegex(MatchCollection mc, ref StringBuilder sb, string sourceString, TagMatch tagMatch)
    {
        // appendLength tracks how many characters sb holds, so SetStartIndex receives where each
        // replacement begins in the output.
        var appendLength = 0;
        var sourceStringStartIndex = 0;
        var count = mc.Count;
        if (count == 0) return;

        // sb is replaced rather than appended to, which is why it is passed by ref.
        sb = new StringBuilder();
        for (int i = 0; i < count; i++)
        {
            var match = mc[i];

            tagMatch.Match(match.Groups[1].Value, match.Groups[2].Value);
            var sourceStringS = sourceString.Substring(sourceStringStartIndex, match.Index - sourceStringStartIndex);

            sb.Append(sourceStringS);
            appendLength += sourceStringS.Length;

            tagMatch.SetStartIndex(appendLength);

            sb.Append(tagMatch.PopulateText);
            appendLength += tagMatch.PopulateText.Length;

            sourceStringStartIndex = match.Index + match.Length;

            // Text after the last match is added once, on the final pass; e.g. "a{c:ff0000}b{/c}c"
            // becomes "a<color=#ff0000>b</color>c".
            if (i == mc.Count - 1 && sourceStringStartIndex < sourceString.Length)
            {
                sb.Append(sourceString.Substring(sourceStringStartIndex, sourceString.Length - sourceStringStartIndex));
            }
        }
    }
}

public class TagMatch
{
    public int Length;
    public string PopulateText;
    private int _startIndex;
    public virtual void Match(string param, string str){ }
    public void SetStartIndex(int index){
        this._startIndex = index;
    }
}

public class TagMatchColor : TagMatch
{
    public override void Match(string param, string str)
    {
        // The parameter follows the '#', so colors are written without it, e.g. {c:ff0000}.
        this.PopulateText = $"<color=#{param}>{str}</color>";
    }
}

public class TagMatchSize : TagMatch
{
    public override void Match(string param, string str)
    {
        this.PopulateText = $"<size={param}>{str}</size>";
    }
}
