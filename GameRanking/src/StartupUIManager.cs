/*
 * Lazily finds the scene's StartupUIManager and caches it once a search succeeds.
 */
using UnityEngine;

public class StartupUIManager : MonoBehaviour
{
	static StartupUIManager s_Instance;

	public static StartupUIManager Instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType<StartupUIManager>();
			}
			return s_Instance;
		}
	}
}
