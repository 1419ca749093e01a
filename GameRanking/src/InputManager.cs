/// <summary>
/// Turns mouse, keyboard and gamepad input into cannon aiming and firing each frame. Update calls
/// HandleInput, which handles the quit, cursor-mode and escape keys. Only on the main UI, while
/// running normally with the cursor hidden, it rotates with the arrow keys. It also fires at a
/// mouse press that missed the UI and fires the fire keys straight ahead of the barrel. FireInput
/// picks a handler from the skillChongFeng state and cannonState. Pointer and arrow-key aiming
/// share cannonAngle, cannonRotation and fireDirection, so each continues from the other's angle.
/// </summary>
public class InputManager : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Numeric key codes cast to KeyCode, tested among the fire keys in HandleInput.
    /// </summary>
    private const UnityEngine.KeyCode TvKey10 = (UnityEngine.KeyCode)10;
    private const UnityEngine.KeyCode TvKey23 = (UnityEngine.KeyCode)23;
    private const UnityEngine.KeyCode TvKey26 = (UnityEngine.KeyCode)26;
    private const UnityEngine.KeyCode TvKey66 = (UnityEngine.KeyCode)66;
    public UnityEngine.Transform cannonTransform;
    public UnityEngine.Transform secondaryTransform;
    public UnityEngine.Transform tertiaryTransform;
    public float cannonAngle;
    public UnityEngine.Camera uiCamera;
    public UnityEngine.Vector3 fireDirection;
    private UI_Input_TV tvInput;
    private static InputManager instance;
    /// <summary>
    /// Set when a press starts off the UI, so the rest of that press keeps firing even if the
    /// pointer later crosses UI.
    /// </summary>
    public bool isPressingOnScene;
    private bool inputFlag;
    /// <summary>
    /// Limit in degrees on either side of straight up, applied by every aiming path.
    /// </summary>
    public float maxAngle = 80;
    public CannonState cannonState = CannonState.NORMAL;
    public UnityEngine.Quaternion cannonRotation = default(UnityEngine.Quaternion);
    /// <summary>
    /// Found with FindObjectOfType on first access and cached. If none exists it stays null, and
    /// the search repeats on the next access.
    /// </summary>
    public static InputManager Instance {
        get {
            if (InputManager.instance == null) {
                InputManager.instance = UnityEngine.Object.FindObjectOfType(typeof(InputManager)) as InputManager;
            }
            return InputManager.instance;
        }
    }
    /// <summary>
    /// uiCamera converts between screen and world points for all aiming, so this must run before
    /// the first HandleInput, which Start guarantees.
    /// </summary>
    private void Init() {
        this.uiCamera = UnityEngine.GameObject.Find("UI Root/Camera").GetComponent<UnityEngine.Camera>();
        this.tvInput = this.uiCamera.GetComponent<UI_Input_TV>();
    }
    /// <summary>
    /// Points the cannon straight up; only the stored values change, and the transforms take them
    /// on the next aim.
    /// </summary>
    public void Reset() {
        this.cannonRotation = UnityEngine.Quaternion.identity;
        this.cannonAngle = 0;
    }
    /// <summary>
    /// False means fire at the pointer. A press that hits no UI collider sets the flag and returns
    /// false. While held on the main UI it keeps returning false. On release, or on leaving the
    /// main UI, the flag clears and true is returned. A press on UI, or any frame without a press,
    /// returns true.
    /// </summary>
    public bool IsMouseOverUI() {
        if (this.isPressingOnScene) {
            if (UnityEngine.Input.GetMouseButton(0) && UIManager.instance.IsMainUI()) {
                return false;
            } else {
                this.isPressingOnScene = false;
                return true;
            }
        }
        if (UnityEngine.Input.GetMouseButtonDown(0)) {
            UnityEngine.Vector3 mousePosition = UnityEngine.Input.mousePosition;
            UnityEngine.GameObject hitObject;
            if (UICamera.Raycast(mousePosition)) {
                hitObject = UICamera.lastHit.collider.gameObject;
            } else {
                hitObject = null;
            }
            if (hitObject == null) {
                this.isPressingOnScene = true;
                return false;
            }
        }
        return true;
    }
    public void FireInput(UnityEngine.Vector3 screenPosition) {
        // The skill state takes priority over cannonState, and any cannonState other than the
        // three listed does nothing.
        if (UI_Main.Instance.skillChongFeng.IsRunSkillChongFengEx()) {
            this.SKillControl(screenPosition);
        } else {
            switch (this.cannonState) {
            case CannonState.NORMAL:
                this.NormalControl(screenPosition);
                break;
            case CannonState.DoubleCannon:
                this.DoubleControl(screenPosition);
                break;
            case CannonState.Click:
                this.ClickControl(screenPosition);
                break;
            default:
                break;
            }
        }
    }
    private void HandleInput() {
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Home)) {
            // The return skips all other input on this frame.
            MainLogic.Save();
            UnityEngine.Application.Quit();
            return;
        }
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F6) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Menu) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Alpha1) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Keypad1)) {
            MainLogic.instance.TVMouseChange();
        }
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick1Button1)) {
            UIManager.instance.OnEscape();
        }
        // Aiming and firing run only on the main UI while the game runs normally and the cursor is
        // hidden.
        if (UIManager.instance.IsMainUI() && MainLogic.instance.NormalRunning && !MainLogic.instance.showCursor) {
            this.KeyControl();
            if (!this.IsMouseOverUI()) {
                UnityEngine.Vector3 mousePosition = UnityEngine.Input.mousePosition;
                this.FireInput(mousePosition);
            }
            // Each of these presses calls InputDNF once, separately from the firing below.
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Space) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Return) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick1Button0) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick2Button0) || UnityEngine.Input.GetKeyDown(TvKey10) || UnityEngine.Input.GetKeyDown(TvKey23) || UnityEngine.Input.GetKeyDown(TvKey26) || UnityEngine.Input.GetKeyDown(TvKey66) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick3Button0) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick4Button0) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.KeypadEnter)) {
                MainLogic.instance.InputDNF();
            }
            // Unlike the check above, Space and Joystick1Button0 use GetKey, so holding them fires
            // every frame while the other keys fire once per press. isDNFMode fires every frame
            // with no key at all.
            if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Space) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Return) || UnityEngine.Input.GetKey(UnityEngine.KeyCode.Joystick1Button0) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick2Button0) || UnityEngine.Input.GetKeyDown(TvKey10) || UnityEngine.Input.GetKeyDown(TvKey23) || UnityEngine.Input.GetKeyDown(TvKey26) || UnityEngine.Input.GetKeyDown(TvKey66) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick3Button0) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick4Button0) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.KeypadEnter) || MainLogic.instance.isDNFMode) {
                UnityEngine.Vector3 screenPosition;
                if (UI_Main.Instance.skillChongFeng.IsRunSkillChongFengEx()) {
                    // The target is 100 units along the weapon's local up axis. It is converted to
                    // screen space so FireInput treats it like a click straight ahead of the
                    // barrel.
                    UnityEngine.Vector3 skillTarget = UI_Main.Instance.skillChongFeng.m_Weapon.transform.TransformPoint(new UnityEngine.Vector3(0, 1, 0) * 100);
                    screenPosition = this.uiCamera.WorldToScreenPoint(skillTarget);
                } else {
                    UnityEngine.Vector3 cannonTarget = this.cannonTransform.TransformPoint(new UnityEngine.Vector3(0, 1, 0) * 100);
                    screenPosition = this.uiCamera.WorldToScreenPoint(cannonTarget);
                }
                this.FireInput(screenPosition);
            }
            // Weapon switching happens only when IsCurSkillCurSkllTypeNormal reports true.
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.UpArrow) && MainLogic.instance.IsCurSkillCurSkllTypeNormal()) {
                CannonManager.Instance.SelectChangeWeapon(CannonManager.Instance.Preface_Comb);
            }
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.DownArrow) && MainLogic.instance.IsCurSkillCurSkllTypeNormal()) {
                CannonManager.Instance.SelectChangeWeapon(CannonManager.Instance.Next_Comb);
            }
        }
    }
    public void KeyControl() {
        // Arrow keys do nothing in the double-cannon state.
        if (this.cannonState == CannonState.DoubleCannon) {
            return;
        }
        float rotateSpeed = 150;
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow) || UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow)) {
            if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow)) {
                // The rate is 150 × 0.5 = 75 degrees per second, about 1.25 degrees a frame at 60
                // frames per second. Left raises the angle, turning counterclockwise about z. On
                // the frame a key goes down, both GetKey and GetKeyDown hold, so that frame adds
                // the step twice.
                this.cannonAngle += rotateSpeed * 0.5f * UnityEngine.Time.deltaTime;
            }
            if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow)) {
                this.cannonAngle -= rotateSpeed * 0.5f * UnityEngine.Time.deltaTime;
            }
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.LeftArrow)) {
                this.cannonAngle += rotateSpeed * 0.5f * UnityEngine.Time.deltaTime;
            }
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.RightArrow)) {
                this.cannonAngle -= rotateSpeed * 0.5f * UnityEngine.Time.deltaTime;
            }
            // Clamped to ±maxAngle (±80 by default) before being written to the shared rotation.
            this.cannonAngle = UnityEngine.Mathf.Clamp(this.cannonAngle, this.maxAngle * -1, this.maxAngle);
            this.cannonRotation.eulerAngles = new UnityEngine.Vector3(0, 0, this.cannonAngle);
            // The skill weapon takes the rotation while the skill runs; otherwise the cannon turns
            // only if active, though cannonAngle changes either way.
            if (UI_Main.Instance.skillChongFeng.IsRunSkillChongFengEx()) {
                UI_Main.Instance.skillChongFeng.m_Weapon.transform.rotation = this.cannonRotation;
            } else if (this.cannonTransform.gameObject.activeSelf) {
                this.cannonTransform.rotation = this.cannonRotation;
            }
        }
    }
    /// <summary>
    /// Resource and level shortcuts that act only while LeftShift is held. E, Alpha5, A and S use
    /// GetKey and repeat every held frame, so holding S for 30 frames adds 60000 gold. Minus and
    /// Plus act once per press, and Minus lowers the level only from above 1.
    /// </summary>
    public void AddMod() {
        if (!UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftShift)) {
            return;
        }
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.E)) {
            Player player = Global.Instance.newPlayer;
            player.exp += 20;
            MainLogic.instance.UpdateUIExp();
        }
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Minus) && (int) Global.Instance.newPlayer.level > 1) {
            Global.Instance.newPlayer.level--;
            if ((int) Global.Instance.newPlayer.level < 0) {
                Global.Instance.newPlayer.level = 0;
            }
            UI_Main.Instance.ShowLevel((int) Global.Instance.newPlayer.level);
        }
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Plus)) {
            Global.Instance.newPlayer.level++;
            UI_Main.Instance.ShowLevel((int) Global.Instance.newPlayer.level);
        }
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Alpha5)) {
            Global.Instance.newPlayer.level++;
            UI_Main.Instance.ShowLevel((int) Global.Instance.newPlayer.level);
        }
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.A)) {
            Player player = Global.Instance.newPlayer;
            player.diamondNum += 200;
            UI_Main.Instance.RefreshDiamondCount();
        }
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.S)) {
            Player player = Global.Instance.newPlayer;
            player.gold += 2000;
            UI_Main.Instance.RefreshGoldCount();
        }
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftShift) && UnityEngine.Input.GetKey(UnityEngine.KeyCode.T)) {
            MainLogic.instance.UpdataEnergyProcess(100);
        }
    }
    /// <summary>
    /// Function keys checked only in the editor. F4 toggles debug mode, and F5 toggles isTestStart
    /// before calling TestStart.
    /// </summary>
    public void DebugEditor() {
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F1)) {
            DataManager.Instance.ReloadGameData(true);
        }
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F2)) {
            FishSceneManager.Instance.SwitchFishScene("Cluster1");
        }
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F3)) {
            FishSceneManager.Instance.SwitchFishScene(string.Empty);
        }
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F4)) {
            UIManager.instance.IsDebugMode = !UIManager.instance.IsDebugMode;
        }
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F5)) {
            TestRoot.Instance.isTestStart = !TestRoot.Instance.isTestStart;
            TestRoot.Instance.TestStart();
        }
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F9)) {
            UI_ActivityEditor.Instance.ShowActiveEditor();
        }
    }
    private void ChangeRotationFireDir(UnityEngine.Vector3 screenPosition, UnityEngine.Vector3 origin) {
        // Measures the angle from world up to the vector from origin, signed by -x so that targets
        // to the left are positive. For example, (-3, 4) gives +36.87, and (5, 0) gives -90,
        // clamped to -80. Straight below, (0, -4) gives 180, and Mathf.Sign(0) is 1, so it clamps
        // to +80. fireDirection keeps the unclamped direction.
        UnityEngine.Vector3 worldPosition = this.uiCamera.ScreenToWorldPoint(screenPosition);
        UnityEngine.Vector3 direction = worldPosition - origin;
        float angle = UnityEngine.Vector3.Angle(new UnityEngine.Vector3(0, 1, 0), direction);
        this.fireDirection = UnityEngine.Vector3.Normalize(direction);
        this.cannonAngle = angle * UnityEngine.Mathf.Sign(-direction.x);
        this.cannonAngle = UnityEngine.Mathf.Clamp(this.cannonAngle, this.maxAngle * -1, this.maxAngle);
        this.cannonRotation.eulerAngles = new UnityEngine.Vector3(0, 0, this.cannonAngle);
    }
    /// <summary>
    /// Aims the cannon, then fires the current weapon along fireDirection with the original screen
    /// point.
    /// </summary>
    public void NormalControl(UnityEngine.Vector3 screenPosition) {
        this.ChangeRotationFireDir(screenPosition, this.cannonTransform.position);
        this.cannonTransform.rotation = this.cannonRotation;
        WeaponManager.Instance.curWeapon.Fire(this.fireDirection, screenPosition);
    }
    /// <summary>
    /// Aims from the skill weapon's position, and ChongFengExFire receives the world point rather
    /// than a direction.
    /// </summary>
    public void SKillControl(UnityEngine.Vector3 screenPosition) {
        this.ChangeRotationFireDir(screenPosition, UI_Main.Instance.skillChongFeng.m_Weapon.transform.position);
        UI_Main.Instance.skillChongFeng.m_Weapon.transform.rotation = this.cannonRotation;
        UnityEngine.Vector3 worldPosition = this.uiCamera.ScreenToWorldPoint(screenPosition);
        UI_Main.Instance.skillChongFeng.ChongFengExFire(worldPosition);
    }
    /// <summary>
    /// Treats the current weapon as Weapon_TwoControlOne and leaves aiming to FireRotate, so the
    /// shared angle is not updated.
    /// </summary>
    public void DoubleControl(UnityEngine.Vector3 screenPosition) {
        Weapon_TwoControlOne weapon = WeaponManager.Instance.curWeapon as Weapon_TwoControlOne;
        weapon.FireRotate(screenPosition);
    }
    /// <summary>
    /// Uses the same math as ChangeRotationFireDir with the cannon as origin, then fires as
    /// NormalControl does.
    /// </summary>
    public void ClickControl(UnityEngine.Vector3 screenPosition) {
        UnityEngine.Vector3 worldPosition = this.uiCamera.ScreenToWorldPoint(screenPosition);
        UnityEngine.Vector3 direction = worldPosition - this.cannonTransform.position;
        float angle = UnityEngine.Vector3.Angle(new UnityEngine.Vector3(0, 1, 0), direction);
        this.fireDirection = UnityEngine.Vector3.Normalize(direction);
        this.cannonAngle = angle * UnityEngine.Mathf.Sign(-direction.x);
        this.cannonAngle = UnityEngine.Mathf.Clamp(this.cannonAngle, this.maxAngle * -1, this.maxAngle);
        this.cannonRotation.eulerAngles = new UnityEngine.Vector3(0, 0, this.cannonAngle);
        this.cannonTransform.rotation = this.cannonRotation;
        WeaponManager.Instance.curWeapon.Fire(this.fireDirection, screenPosition);
    }
    private void Start() {
        this.Init();
    }
    private void Update() {
        this.HandleInput();
        // DebugEditor runs after HandleInput, and only inside the editor.
        if (UnityEngine.Application.isEditor) this.DebugEditor();
    }
}
