// Stand-in for NGUI's UILabel: a text widget. No font here: every character takes a square cell of fontSize.
using System.Text;
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField]
    protected string mText = string.Empty;
    [SerializeField]
    protected int mFontSize = 16;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    // Fits text into width x height: lines of width / fontSize characters, at most height / fontSize lines,
    // breaking lines where they are full. final is the part that fits, with those line breaks.
    // Returns true if the whole text fits, false if it had to be cut.
    public bool Wrap(string text, out string final, int height)
    {
        if (string.IsNullOrEmpty(text))
        {
            final = string.Empty;
            return true;
        }
        int cell = Mathf.Max(1, mFontSize);
        int perLine = mWidth / cell;
        int maxLines = height / cell;
        if (perLine < 1 || maxLines < 1)
        {
            final = string.Empty;
            return false;
        }

        StringBuilder sb = new StringBuilder();
        int line = 1;
        int column = 0;
        for (int i = 0; i < text.Length; ++i)
        {
            char c = text[i];
            bool newLine = c == '\n';
            if (newLine || column == perLine)
            {
                if (line == maxLines)
                {
                    final = sb.ToString();
                    return false;
                }
                sb.Append('\n');
                line++;
                column = 0;
                if (newLine)
                {
                    continue;
                }
            }
            sb.Append(c);
            column++;
        }
        final = sb.ToString();
        return true;
    }
}
