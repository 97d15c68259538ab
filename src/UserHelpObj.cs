/*
 * Hides this object at startup unless the first-use guide is on.
 */
using UnityEngine;

public class UserHelpObj:MonoBehaviour
{
    void Start()
    {
        if (!UserHelper.GetInstance().showHelper)
        {
            gameObject.SetActive(false);
        }
    }
}
