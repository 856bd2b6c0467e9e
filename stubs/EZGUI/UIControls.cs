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
    // What the player typed into the field.
    public string Text = "";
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
