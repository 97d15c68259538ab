/*
 * Implements gaze selection. Each frame a 30-unit ray is cast along CardboardMain's forward axis,
 * and the pointer is shown while the ray hits layer 8. TDClickBase targets get Hover and Leave as
 * the gaze enters and leaves them, and the current target is clicked after about two seconds of
 * dwell. The pointer image's fill shows that progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIClick : MonoBehaviour
{

	public GameObject CardboardMain;
	public bool pointerVisible = false;
	RaycastHit hit;
    public bool isStart = false;
    System.DateTime ticks ;
    string strTitle;
    string strTitle1;
    TDClickBase lastClick;
    Transform showPointer;

    // Use this for initialization
    void Start ()
    {
        // Needs a GameObject named CardboardPointer with an Image, which Update uses every frame.
        showPointer = GameObject.Find("CardboardPointer").transform;
    }

    IEnumerator WaitToAdjust()
    {
        yield return new WaitForSeconds(5f);
    }

    void OnDisable()
    {
        showPointer.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update ()
    {
        Vector3 point = Camera.main.ScreenToViewportPoint(new Vector3(Screen.width * 0.25f, Screen.height * 0.5f, 0));//眼睛的位置
        bool isHited = Physics.Raycast(CardboardMain.transform.position, CardboardMain.transform.forward, out hit, 30);
        if (isHited)
        {
            strTitle1 = "hited name:" + hit.transform.name;
        }
        if (isHited && hit.transform.gameObject.layer == 8)
		{
            showPointer.gameObject.SetActive(true);
            if (!pointerVisible)
            {
                isStart = true;
                // ticks marks when the dwell began; it restarts when the gaze first lands on layer
                // 8 or moves to a different target.
                ticks = System.DateTime.Now;
            }
            pointerVisible = true;
            TDClickBase click = hit.transform.GetComponent<TDClickBase>();

            if (click != null)
            {
                // Hover only on entering the target, not every frame.
                if (lastClick != click)
                    click.Hover();
                if (lastClick != null && lastClick != click)
                {
                    lastClick.Leave();
                    isStart = true;
                    ticks = System.DateTime.Now;
                }
                lastClick = click;
            }
            else
            {
                if (lastClick != null && lastClick != click)
                {
                    lastClick.Leave();
                    lastClick = null;
                    isStart = true;
                    ticks = System.DateTime.Now;
                }
                // On a layer-8 object without TDClickBase the timer restarts every frame, so the
                // fill never grows and no click fires.
                ticks = System.DateTime.Now;
            }
           
        }
		else
		{
            showPointer.gameObject.SetActive(false);
			pointerVisible = false;
            if (lastClick != null)
            {
                lastClick.Leave();
                lastClick = null;
            }
		}

        System.TimeSpan timer = System.DateTime.Now - ticks;
        // Maps dwell time to fill over 0.5 to 2 seconds: at 1.25 s it is (1.25-0.5)/1.5 = 0.5, and
        // before 0.5 s it is negative.
        float value = ((float)(timer.TotalSeconds-0.5f) / 1.5f);
        showPointer.GetComponent<Image>().fillAmount = value;
        // Clearing isStart means one dwell gives one click; looking at a new target sets it again.
        if (pointerVisible && isStart && timer.TotalSeconds > 2)
        {
            isStart = false;
            strTitle = hit.transform.name + "-Clicked!";
            if (lastClick != null)
                lastClick.Click();
        }
	}
}
