/*
 * On Start, plays the UIPlayTween attached to the same object forward, logging an error if none
 * exists; SetGameObjectActive applies the isActive field.
 */
using UnityEngine;

public class IndependentScript : MonoBehaviour {

	public bool isActive ;

	public void SetGameObjectActive ()
	{
		gameObject.SetActive (isActive);
	}

	void PlayWidgetTweenColor ()
	{
		UIPlayTween uiPlayTween = gameObject.GetComponent<UIPlayTween> ();
		if (uiPlayTween == null) {
			Debug.LogError ("this gameobject have not this component: UIPlayTween");
			return;
		}

		uiPlayTween.Play (true);
	}

	void Start ()
	{
		PlayWidgetTweenColor ();
	}
}
