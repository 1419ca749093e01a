using UnityEngine;

/// <summary>
/// Text shared between screens: UIMessageBox.ShowMessageBox stores the whole info string of the
/// box it shows here. On the box's text label, it shows that string.
/// </summary>
public class UIString : MonoBehaviour
{
	public static string _s_cMessage;

	void Update()
	{
		GetComponent<UILabel>().text = _s_cMessage;
	}
}
