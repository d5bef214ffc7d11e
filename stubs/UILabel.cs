// Stand-in for NGUI's UILabel: a component with text, printed when it changes.
public class UILabel : UnityEngine.Component
{
    string shown;

    public string text
    {
        get { return shown; }
        set { if (shown != value) { shown = value; UnityEngine.Engine.Print("label " + gameObject.name + ": " + value); } }
    }
}
