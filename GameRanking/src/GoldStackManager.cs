/// <summary>
/// Shows a row of gold stacks that scrolls on a timer. Init reads the interval from DataManager
/// and, if it is positive, calls Flash at once and then every interval. Flash starts two coroutines
/// side by side. MoveGoldGrid slides active stacks left, sinking the oldest first when the row is
/// full. OnMoveOver waits briefly, adds a fresh stack and trims the oldest. FlashGoldStack restyles
/// the newest stack and is ignored while isMoving is set between those steps.
/// </summary>
public class GoldStackManager : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject goldStackPrefab;
    public UnityEngine.GameObject goldStackParent;
    public bool isInitialized;
    public System.Collections.Generic.List<UnityEngine.GameObject> goldStacks;
    private bool isMoving;
    /// <summary>
    /// When goldStacks.Count reaches this, the next flash fades out index 0, and a count above it
    /// after a stack is added removes index 0.
    /// </summary>
    public int maxStackCount = 5;
    public float moveDistance = 38f;
    private string spriteNamePrefix = "goldgroup";
    private float flashInterval = 3f;
    public GoldStackManager() {
    }
    public void Init() {
        // A zero or negative interval leaves Flash unscheduled and isInitialized false.
        this.flashInterval = DataManager.Instance.GetGoldStacksFlashTime();
        if (this.flashInterval > 0) {
            this.InvokeRepeating("Flash", 0, this.flashInterval);
            this.isInitialized = true;
            UnityEngine.Debug.Log("金币堆初始化成功！");
        } else {
            UnityEngine.Debug.LogError("金币堆初始化失败！");
        }
    }
    public void CreateGoldStack() {
        // New stacks are appended and DeleteGoldStack removes index 0, so the last entry is the
        // newest and index 0 the oldest.
        UnityEngine.GameObject stack = UnityEngine.Object.Instantiate(this.goldStackPrefab) as UnityEngine.GameObject;
        this.goldStacks.Add(stack);
        stack.transform.parent = goldStackParent.transform;
        stack.transform.localScale = UnityEngine.Vector3.one;
        stack.transform.localPosition = UnityEngine.Vector3.zero;
    }
    public void FlashGoldStack(int stackType, int goldCount) {
        // Nothing is shown before the first flash creates a stack, and updates are dropped while a
        // move is pending.
        if (this.goldStacks.Count < 1) {
            return;
        }
        if (this.isMoving) {
            return;
        }
        UnityEngine.GameObject lastStack = this.goldStacks[this.goldStacks.Count - 1];
        if (stackType != 0) {
            lastStack.gameObject.SetActive(true);
            // For example, stackType 3 selects the sprite goldgroup3, and stackType 0 hides the
            // whole stack instead.
            string spriteName = this.spriteNamePrefix + stackType.ToString();
            lastStack.transform.GetChild(0).GetComponent<UISprite>().spriteName = spriteName;
            lastStack.transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
            UnityEngine.Vector2 size = lastStack.transform.GetChild(0).GetComponent<UIWidget>().localSize;
            // The sprite is raised by half its height and the label sits at its full height, so a
            // 60-unit-tall sprite sits at y 30 with its count at y 60.
            lastStack.transform.GetChild(0).localPosition = new UnityEngine.Vector3(0, size.y / 2, 0);
            lastStack.transform.GetChild(1).GetComponent<UILabel>().text = goldCount.ToString();
            lastStack.transform.GetChild(1).localPosition = new UnityEngine.Vector3(0, size.y, 0);
        } else {
            lastStack.gameObject.SetActive(false);
        }
    }
    private System.Collections.IEnumerator MoveGoldGrid() {
        int index = 0;
        for (; index < this.goldStacks.Count; index++) {
            if (!this.goldStacks[index].activeSelf) {
                continue;
            }
            this.goldStacks[index].transform.GetComponent<UIPlayTween>().resetOnPlay = true;
            // This case applies only when index 0 is active. That stack sinks by moveDistance
            // while fading from 1 to 0, and the loop waits out its tween before the other stacks
            // start sliding.
            if (index == 0 && this.goldStacks.Count >= this.maxStackCount) {
                this.goldStacks[index].GetComponent<TweenAlpha>().from = 1;
                this.goldStacks[index].GetComponent<TweenAlpha>().to = 0;
                this.goldStacks[index].GetComponent<TweenPosition>().from = this.goldStacks[index].transform.localPosition;
                this.goldStacks[index].GetComponent<TweenPosition>().to = this.goldStacks[index].transform.localPosition - new UnityEngine.Vector3(0, this.moveDistance, 0);
                float duration = this.goldStacks[index].GetComponent<TweenPosition>().duration;
                this.goldStacks[index].GetComponent<UIPlayTween>().Play(true);
                yield return new UnityEngine.WaitForSeconds(duration);
                continue;
            }
            this.goldStacks[index].GetComponent<TweenPosition>().from = this.goldStacks[index].transform.localPosition;
            this.goldStacks[index].GetComponent<TweenPosition>().to = this.goldStacks[index].transform.localPosition - new UnityEngine.Vector3(this.moveDistance, 0, 0);
            this.goldStacks[index].GetComponent<UIPlayTween>().Play(true);
        }
    }
    private void DeleteGoldStack() {
        UnityEngine.Object.Destroy(this.goldStacks[0].gameObject);
        this.goldStacks.RemoveAt(0);
    }
    private void Flash() {
        this.isMoving = true;
        this.StartCoroutine(this.MoveGoldGrid());
        if (this.goldStacks.Count > 0) {
            // Hides the count label on the newest stack as the row moves on.
            this.goldStacks[this.goldStacks.Count - 1].transform.GetChild(1).gameObject.SetActive(false);
        }
        MainLogic.instance.collectedGoldCount = 0;
        this.StartCoroutine(this.OnMoveOver());
    }
    private System.Collections.IEnumerator OnMoveOver() {
        float delay = 0.1f;
        // A full row whose oldest stack is active waits 0.4 s instead of 0.1 s. The count is taken
        // before adding, so with five of five, a sixth stack is created and index 0 is destroyed.
        if (this.goldStacks.Count >= this.maxStackCount && this.goldStacks[0].activeSelf) {
            delay = 0.4f;
        }
        yield return new UnityEngine.WaitForSeconds(delay);
        this.isMoving = false;
        this.CreateGoldStack();
        if (this.goldStacks.Count > this.maxStackCount) {
            this.DeleteGoldStack();
        }
    }
}
