/*
 * Checks for a newer build at startup. It reads an integer from the local "version" text resource,
 * fetches version info from the server, and shows TipWindow when the server's VersionNumber is
 * higher. The object survives scene loads until Cancle destroys it, and GoUpdate opens the URL
 * kept from that reply.
 */
using System;
using System.Collections;
using UnityEngine;

public class CheckUpdate : MonoBehaviour
{
	public GameObject TipWindow;
	private string versionURL;
    void Start()
    {
        DontDestroyOnLoad(gameObject);
		StartCoroutine(CheckForUpdate());
	}
	private IEnumerator CheckForUpdate()
	{
		int old = int.Parse(((TextAsset)Resources.Load("version")).ToString());
		Debug.Log(old);
		WWW www = new WWW(CusURL._URLPre + CusURL._GetVersion);

		yield return www;
		VersionInfo cur = null;
		bool has = false;
		if (www.error == null)
		{
			cur = JsonHelper.GetObject<VersionInfo>(www.text);
			if (cur != null)
			{
				Debug.Log(cur.VersionDetail);
			}
			// A failed request or an unparsed reply leaves has false, so no tip appears.
			if (cur != null && old < cur.VersionNumber)
			{
				has = true;
			}
		}
		if (has == true)
		{
            versionURL = cur.VersionURL;
			TipWindow.SetActive(true);
		}
	}

	public void Cancle()
	{
        Destroy(this.gameObject);
	}

	public void GoUpdate()
	{
		// Only the text before the first '$' is opened; e.g. "a$b" opens "a".
		Application.OpenURL(versionURL.Split('$')[0]);
	}
}
