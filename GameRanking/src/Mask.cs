/// <summary>
/// Exposes one Mask through Instance, found with FindObjectOfType and cached. Start caches it
/// before hiding the object, because that lookup skips inactive objects.
/// </summary>
public class Mask : UnityEngine.MonoBehaviour {
    private static Mask instance;
    public static Mask Instance {
        get {
            if (Mask.instance == null) {
                Mask.instance = UnityEngine.Object.FindObjectOfType(typeof(Mask)) as Mask;
            }
            return Mask.instance;
        }
    }
    private void Init() {
        Mask.instance = Mask.Instance;
        this.gameObject.SetActive(false);
    }
    private void Start() {
        this.Init();
    }
}
