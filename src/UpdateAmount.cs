/*
 * Mirrors target's fill amount onto this Image every physics step. This Image and every
 * controlObject are shown only while target is active and enabled, and hidden otherwise.
 */
using UnityEngine;
using UnityEngine.UI;


/*更新的烟雾效果*/

public class UpdateAmount : MonoBehaviour
{
    public Image target;
    Image image;
    public GameObject[] controlObject;

    void Start()
    {
        image = GetComponent<Image>();
    }

    void FixedUpdate()
    {
        image.fillAmount = target.fillAmount;
        if (!target.IsActive())
        {
            image.enabled = false;
            for (int i = 0; i < controlObject.Length; i++)
            {
                controlObject[i].SetActive(false);
            }
        }
        else
        {
            image.enabled = true;
            for (int i = 0; i < controlObject.Length; i++)
            {
                controlObject[i].SetActive(true);
            }
        }
    }
}
