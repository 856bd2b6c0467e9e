// Stand-in for the sprite toolkit's SpriteText (a text label): its text, font and character size.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    string text = "";
    public TextAsset font;
    public Material fontMaterial;
    public float characterSize = 1;

    // Setting a new text prints "text NAME: TEXT" (line breaks shown as \n).
    public string Text
    {
        get { return text; }
        set
        {
            value = value ?? "";
            if (value == text) return;
            text = value;
            Runtime.Print("text " + name + ": " + text.Replace("\n", "\\n"));
        }
    }

    public void SetFont(TextAsset newFont, Material fontMaterial)
    {
        font = newFont;
        this.fontMaterial = fontMaterial;
    }

    public void SetCharacterSize(float size)
    {
        characterSize = size;
    }

    // Top-left corner of the text in local space. The text is centred on its transform and
    // each character is taken as half as wide as it is tall (no font metrics here).
    public Vector3 TopLeft
    {
        get
        {
            string[] lines = text.Split('\n');
            int longest = 0;
            foreach (string line in lines) longest = Mathf.Max(longest, line.Length);
            return new Vector3(-longest * characterSize * 0.25f, lines.Length * characterSize * 0.5f, 0);
        }
    }
}
