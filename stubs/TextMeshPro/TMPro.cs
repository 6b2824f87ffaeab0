// Plain stand-in for TextMeshPro (TMPro): the labels, dropdown and input validator base the game's
// scripts use. Text set on a label goes to Debug.Log, as what a player would see.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        string _text;

        public string text
        {
            get => _text;
            set
            {
                _text = value;
                Debug.Log(name + " reads: " + value);
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_Dropdown : Behaviour
    {
        public int value;
    }

    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
