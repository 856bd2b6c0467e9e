// Stand-in for the UI toolkit's controls and input manager (UIButton, UIActionBtn, UIStateToggleBtn, UITextField, UIManager).
using UnityEngine;

public class UIButton : AutoSpriteBase
{
    // The script whose method the button calls when pressed.
    public MonoBehaviour scriptWithMethodToInvoke;
}

public class UIActionBtn : UIButton
{
}

public class UIStateToggleBtn : AutoSpriteBase
{
}

public class UITextField : AutoSpriteBase
{
    string text = "";

    // What the player typed into the field; it shows on the field's label (its control_text child).
    public string Text
    {
        get { return text; }
        set
        {
            text = value;
            Transform label = transform.Find("control_text");
            SpriteText sprite = label == null ? null : label.GetComponent(typeof(SpriteText)) as SpriteText;
            if (sprite != null) sprite.Text = value;
        }
    }
}

public class UIManager : MonoBehaviour
{
    // While locked, the UI's controls take no touches or clicks.
    public bool inputLocked;

    public void LockInput()
    {
        inputLocked = true;
    }

    public void UnlockInput()
    {
        inputLocked = false;
    }
}
