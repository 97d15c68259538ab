/*
 * Handles the environment light, UI visibility and view locking. Backspace, Escape or OpenLight
 * toggle light1 and tint phyPoint dark or light to match. Menu or Home toggle m_goClickUI. A
 * double click toggles the gyro-driven view, and while it is locked the view turns toward mubu and
 * gaze clicks are off. Awake publishes the instance in the static mainInputController, and Start
 * keeps the screen from sleeping.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InputController : MonoBehaviour
{
    public static InputController mainInputController;
    public GameObject light1;
    public GameObject m_goClickUI;
    public Renderer phyPoint;
	bool isOpenLight=false;
	bool isOpenUI=false;
    string temp = " ";
    public GyroCtrl mainGyro;
    public Transform mubu;

    public float lockAngleX;
    public Text lockTipText;

    void Awake()
    {
        mainInputController = this;
    }

    void Start()
    {
        // The flag is read from light1's actual state, so the first toggle inverts what is really
        // shown; both tints keep alpha 118.
        isOpenLight = light1.activeSelf;
        if (!isOpenLight)
        {
            phyPoint.material.color = new Color32(20 , 20 , 20 , 118);
        }
        else
        {
            phyPoint.material.color = new Color32(235 , 235, 235, 118);
        }
		isOpenUI = m_goClickUI.activeSelf;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }


    // Update is called once per frame
    void Update()
    {
        //PC端使用退格或者ESC开关环境灯
        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape))
        {
			isOpenLight = !isOpenLight;
			light1.SetActive(isOpenLight);
            if (!isOpenLight)
            {
                phyPoint.material.color = new Color32(20, 20, 20, 118);
            }
            else
            {
                phyPoint.material.color = new Color32(235, 235, 235, 118);
            }
         }

        //菜单键或者Home键开关UI
        if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Home))
        {
			// Re-reading activeSelf first keeps the toggle correct if other code changed the UI's
			// visibility since the last key press.
			isOpenUI=m_goClickUI.activeSelf;
			isOpenUI = !isOpenUI;
			m_goClickUI.SetActive(isOpenUI);
        }

    }

    //打开灯光
	public void OpenLight()
	{
		isOpenLight = !isOpenLight;
		light1.SetActive(isOpenLight);
		if (!isOpenLight)
		{
            phyPoint.material.color = new Color32(20, 20, 20, 118);
		}
		else
		{
            phyPoint.material.color = new Color32(235, 235, 235, 118);
		}
	}

    //锁定视频
    void OnGUI()
    {
		Event e=Event.current;
		if( e.clickCount==2 && e.type==EventType.MouseDown ) 
        {
            LockScreen();
        }
    }

    public void LockScreen()
    {
        // Disabling GyroCtrl stops its Update, so the camera keeps the rotation LookMuBu gives it
        // until the next double click.
        mainGyro.enabled = !mainGyro.enabled;
        if (!mainGyro.enabled)
        {
            LookMuBu();//观察幕布

            mainGyro.EnableUIClick(false);//关闭射线
        }
        else
        {
            mainGyro.EnableUIClick(true);
        }
        //显示锁定提示
        lockTipText.color = new Color(lockTipText.color.r, lockTipText.color.g, lockTipText.color.b, 1);
        StartCoroutine(WaitToHideLockTip());
    }

    /// <summary>
    /// After 3 seconds the tip fades in ten steps of 0.05 s, with alpha going 0.9, 0.8 … down to 0
    /// at i = 10, which takes about half a second.
    /// </summary>
    IEnumerator WaitToHideLockTip()
    {
        yield return new WaitForSeconds(3);
        for (int i = 1; i <= 10; i++)
        {
            Color cc = lockTipText.color;
            cc.a = 1 - i * 0.1f;
            lockTipText.color = cc;
            yield return new WaitForSeconds(0.05f);
        }
    }

    public void LookMuBu()
    {
        mainGyro.transform.LookAt(mubu);
    }
}
