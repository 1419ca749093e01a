/*
 * Blast cannon: a scene singleton that initialises itself on Start and fires with the base Weapon
 * logic unchanged.
 */
using UnityEngine;

public class Weapon_Blast : Weapon
{

    private static Weapon_Blast instance;

    public static Weapon_Blast Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType <Weapon_Blast>();
            }
            return instance;
        }
    }

    void Start() 
    {
        Init();
    }
}
