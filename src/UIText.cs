// The UI framework's text element: wraps the Text on its object.
using UnityEngine;
using UnityEngine.UI;

public class UIText : UIElement
{
    public Text board
    {
        get { return GetComponent<Text>(); }
    }

    public void SetText(object value)
    {
        board.text = value == null ? string.Empty : value.ToString();
    }

    public void SetColor(Color color)
    {
        board.color = color;
    }
}
