/*
 * Rotates this transform from the device gyroscope every frame. parentQuat and adjustQuat convert
 * the attitude into Unity's frame, and a yaw offset captured after a startup delay is then added.
 * Without a gyroscope the rotation stays at zero and gaze clicks on the parent's UIClick are
 * turned off.
 */
using UnityEngine;
using System.Collections;

public class GyroCtrl : MonoBehaviour
{
    private Gyroscope gyroScope;
    private bool hasGyro;
    private Quaternion adjustQuat = new Quaternion(0, 0, 1, 0);
    public Quaternion parentQuat = Quaternion.Euler(90, 90, 0);
    public Vector3 adjustAngle;

    void Start()
    {
        hasGyro = SystemInfo.supportsGyroscope;
        if (hasGyro)
        {

            gyroScope = Input.gyro;
            gyroScope.enabled = true;
            StartCoroutine(WaitToAdjust());
        }
        else
        {
            Debug.Log("No Gyro");
            EnableUIClick(false);
        }
    }
    //控制射线是否有效
    public void EnableUIClick(bool enable)
    {
        transform.parent.GetComponent<UIClick>().enabled = enable;
    }
    IEnumerator WaitToAdjust()
    {
        if (UserHelper.GetInstance().showHelper)
        {
            yield return new WaitForSeconds(9.5f);
        }
        else
        {
            yield return new WaitForSeconds(4.5f);
        }
        // At capture time adjustAngle is still zero, so this reads the raw yaw and negates it; a
        // yaw of 30 gives an offset of -30, which makes that heading read as zero from then on.
        adjustAngle = new Vector3(0, -transform.localEulerAngles.y, 0);
    }
    void Update()
    {
        if (hasGyro)
        {
            transform.localRotation = parentQuat * gyroScope.attitude * adjustQuat;
            transform.localEulerAngles += adjustAngle;
        }
        else
        {
            transform.localEulerAngles = Vector3.zero;
        }
    }
}
