/*
 * Waits waitTime seconds and forces the screen to the rotate orientation unless it is Unknown. It
 * then waits one more second and, if dy is set, tells dy to enter its scene.
 */
using UnityEngine;
using System.Collections;

public class DeviceRotationCtrl : MonoBehaviour {

    public ScreenOrientation rotate;
    public DynamicLoadScene dy;
    public float waitTime = 1;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(waitTime);
        switch (rotate)
        {
            case ScreenOrientation.Unknown:
                break;
            default:
                Screen.orientation = rotate;
                break;//强制旋转
        }
        yield return new WaitForSeconds(1);
        if(dy!=null)
            dy.EnterScene();
    }
}
