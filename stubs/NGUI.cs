// Replacement for the NGUI widgets the game scripts use: a widget's anchors, a label's text and
// the UI root's height. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public class Anchor
    {
        public int absolute;
    }

    public Anchor bottomAnchor = new Anchor();
    public Anchor topAnchor = new Anchor();
}

public class UILabel : UIWidget
{
    public string text;
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight;
}
