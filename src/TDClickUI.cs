/*
 * Click target for a UI Graphic that tints Graphic.color. Start needs at least one onClick entry
 * and points its target at this object's picksits component.
 */
using UnityEngine;
using UnityEngine.UI;

public class TDClickUI : TDClickBase {

    Graphic pcGraphic;

    protected override void Start()
    {
        pcGraphic = transform.GetComponent<Graphic>();
        onClick[0].target = transform.GetComponent<picksits>();
        base.Start();
    }

    protected override Color GetColor()
    {
        return pcGraphic.color;
    }

    protected override void SetColor(Color nColor)
    {
        pcGraphic.color = nColor;
    }
}
