/*
 * Base class for gaze-clickable targets. Start records the current color, Hover applies highColor,
 * Leave restores the recorded color and Click runs the onClick delegates. Subclasses supply
 * GetColor and SetColor.
 */
using UnityEngine;
using System.Collections.Generic;

public class TDClickBase : MonoBehaviour {

    protected Color oldColor;
    public Color highColor = Color.red;
    public List<EventDelegate> onClick = new List<EventDelegate>();

	protected virtual void Start ()
    {
        oldColor = GetColor();
	}

    protected virtual Color GetColor()
    {
        return Color.black;
    }

    protected virtual void SetColor(Color nColor)
    {
    }

	public virtual void Click()
    {
        EventDelegate.Execute(onClick);
    }

    public virtual void Hover()
    {
        SetColor(highColor);
    }

    public virtual void Leave()
    {

        SetColor(oldColor);
    }
}
