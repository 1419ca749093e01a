/*
 * Gives lazy access to the scene's TV_MouseManager, found with FindObjectOfType on first read and
 * cached; a destroyed one tests false and is searched for again.
 */
using UnityEngine;

public class TV_MouseManager : MonoBehaviour
{

    static TV_MouseManager m_Instance;

    public static TV_MouseManager Instance
    {
        get
        {
            if (!m_Instance)
            {
                m_Instance = GameObject.FindObjectOfType<TV_MouseManager>();
            }
            return m_Instance;
        }
    }
}
