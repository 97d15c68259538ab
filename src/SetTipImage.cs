using UnityEngine;

/// <summary>
/// Sits beside a tip text and shows the tick for a good message or the cross for an error.
/// </summary>
public class SetTipImage : MonoBehaviour
{
    public GameObject rightImage;
    public GameObject wrongImage;

    public void SetRight(bool right)
    {
        rightImage.SetActive(right);
        wrongImage.SetActive(!right);
    }
}
