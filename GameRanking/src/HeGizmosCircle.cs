using UnityEngine;

// An editor-drawn circle marker on the lightning bullet; Bullet_Lightning only collects these
// components (GetComponents<HeGizmosCircle>) and uses no member of them.
public class HeGizmosCircle : MonoBehaviour
{
}
