/*
 * A window that downloads a code image and shows it in myUITexture, keeping waitGameObject visible
 * while the download runs. OnOpen runs the base opening and then starts Load2DCode, but only on
 * the first open that finds the network reachable.
 */
using UnityEngine;
using System;
using System.Collections;



public class UI_2DCode : UIWindow 
{
	private static UI_2DCode m_instance;
	public UITexture myUITexture;
	public GameObject waitGameObject;
	private bool isNeedDown = true;

	public static UI_2DCode instance {
		get {
			if (m_instance == null) {            
				m_instance = FindObjectOfType(typeof(UI_2DCode)) as UI_2DCode;
			}
			return m_instance;
		}
	}
	public override void OnOpen(string param)
	{
		base.OnOpen (param);
		waitGameObject.SetActive (false);
		if (isNeedDown && Global.Instance.IsNetworkReachability()) {
			StartCoroutine(Load2DCode());
			// The flag is cleared when the download starts, not when it succeeds. A failed or
			// timed-out download is therefore not retried on later opens.
			isNeedDown = false;
		}

	}
	IEnumerator Load2DCode()
	{
		waitGameObject.SetActive (true);
		// The query is the current millisecond and second concatenated, so 45 ms and 7 s give
		// ?p=457.
		var  url = "?p=" + System.DateTime.Now.Millisecond + System.DateTime.Now.Second;
		var  newurl = DataManager.Instance.GetGlobalVarString ("Android2DCodeUrl") + url;
		if (Platform.ChannelIdentify != null) {
			// Inserts the channel before the extension, so code.png becomes code_ch.png for
			// channel ch.
			newurl = newurl.Replace(".png", "_" + Platform.ChannelIdentify + ".png");
		}
		WWW download = new WWW(newurl);
		int waittimeout = 0;
		// Checks once a second and gives up after 20 checks, roughly 20 s.
		while (!download.isDone) 
		{ 
			if(waittimeout>=20)break;
			waittimeout++;
			yield return new WaitForSeconds(1); 
		}
		if (waittimeout >= 20) 
			waitGameObject.SetActive (false);
		else {
			// On an error the texture keeps whatever it showed before; the wait indicator is
			// hidden in every outcome.
			if(download.isDone && download.error == null) 
			{ 
				myUITexture.mainTexture = download.texture;
			}
			waitGameObject.SetActive (false);
		}
	}
}
