using UnityEngine;

public class VersionNumber : MonoBehaviour {

	private static VersionNumber s_Instance;

	public static VersionNumber Instance
	{
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType<VersionNumber> ();
			}
			return s_Instance;
		}
	}

	public void Init ()
	{
		#if UNITY_EDITOR
        transform.GetComponent<UILabel>().text = "版本号:" + DataManager.Instance.GetGlobalVarString("VersionNum") + "." + Global.Instance.appVcode;
		#else
        transform.GetComponent<UILabel>().text = "版本号:" + DataManager.Instance.GetGlobalVarString("VersionNum") + "." + Global.Instance.appVcode;
		#endif
	}

}
