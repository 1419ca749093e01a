/*
 * Lazily finds the scene's SpecialEffectManager on first access and caches the found instance.
 */
using UnityEngine;

public class SpecialEffectManager : MonoBehaviour
{

	static SpecialEffectManager s_Instance ;

	public static SpecialEffectManager Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType<SpecialEffectManager>();
			}
			return s_Instance;
		}
	}
}
