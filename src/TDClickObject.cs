/*
 * Lets a Renderer act as a click target, reading and writing the tint on SpriteRenderer.color for
 * sprites and on material.color for any other renderer.
 */
using UnityEngine;


public class TDClickObject : TDClickBase
{
    Renderer pcRenderer;

    protected override void Start()
    {
        pcRenderer = transform.GetComponent<Renderer>();
        base.Start();
    }

    protected override Color GetColor()
    {

        // The exact type check means a subclass of SpriteRenderer falls through to material.color.
        if (pcRenderer.GetType() == typeof(SpriteRenderer))
        {
            return ((SpriteRenderer)pcRenderer).color;
        }
        return pcRenderer.material.color;
    }

    protected override void SetColor(Color nColor)
    {

        if (pcRenderer.GetType() == typeof(SpriteRenderer))
        {
            ((SpriteRenderer)pcRenderer).color = nColor;
            return;
        }
        pcRenderer.material.color = nColor;
    }

}
