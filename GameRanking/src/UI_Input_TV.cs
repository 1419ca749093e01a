/*
 * Drives an on-screen cursor over NGUI widgets using arrow keys and confirm buttons. On each arrow
 * press, TraceNextFocusUIItem marches rays in screen space from the cursor to find the next
 * button, slider or input box, which sets CursorTargetPos. Update then glides m_Cursor toward that
 * target, and ShowSelect highlights the button under it once it arrives. A confirm key sends NGUI
 * events to the widget under the cursor through ClickBtn. Nothing happens unless IsCursorMoving is
 * set and EnalbeCursor has not turned the cursor off.
 */
using UnityEngine;

public class UI_Input_TV : MonoBehaviour
{
    public GameObject m_Cursor;

    /// <summary>
    /// Num marks anything that is not an enabled input box, slider or button, null included.
    /// </summary>
    enum UIItemType
    {
        Button = 0,
        Slider = 1,
        InputBox = 2,
        Num = 3
    };

    /// <summary>
    /// Cursor speed factor: each second the cursor covers five times its current screen distance to
    /// the target.
    /// </summary>
    private const float MOV_SPEED = 5f;
    private Camera mCamera;
    Vector3 CursorDefaultPos;
    /// <summary>
    /// World-space point the cursor glides toward; it is set by arrow tracing or by
    /// SetCursorWorldPos.
    /// </summary>
    Vector3 CursorTargetPos;
    /// <summary>
    /// Checked first in Update; while false, arrows, movement and confirm keys are all ignored.
    /// </summary>
    public bool IsCursorMoving = false;
    // 是否延迟移动
    private bool m_IsDelayMove = false;
    /// <summary>
    /// Button last put into Hover state; it is reset to Normal before the next highlight.
    /// </summary>
    private UIButton m_CurSelectBtn;
    
    /// <summary>
    /// Screen-pixel step used for each ray sample and for the nudge when no target is found.
    /// </summary>
    private float TraceLength = 30f;
    private bool m_IsCursorEnabled = true;

    enum MoveDir
    {
        Up = 0,
        Down = 1,
        Left = 2,
        Right = 3
    }

    void Start()
    {
        if (m_Cursor == null)
        {
            Debug.LogError("Error: UI_Input_TV.m_Cursor == null, node:" + transform.parent.name + "/" + name);
        }
        else
        {
            CursorDefaultPos = m_Cursor.transform.position;
            CursorTargetPos = CursorDefaultPos;
        }
        // The component must sit on the camera that renders the UI, because every screen/world
        // conversion uses this camera.
        mCamera = GetComponent<Camera>();

        if (mCamera == null)
        {
            Debug.LogError("Error: UI_Input_TV.mCamera == null, node:" + transform.parent.name + "/" + name);
        }
    }

    void Update()
    {
        if (!IsCursorMoving)
            return;

        if (!m_IsCursorEnabled)
            return;

        bool bOutScreen = false;
        Vector3 curCursorPos = m_Cursor.transform.position;
        curCursorPos = mCamera.WorldToScreenPoint(curCursorPos);

        Vector3 dir = GetKeyDownDir();
        if (dir != Vector3.zero)
        {
            // Any focused input box loses focus before the cursor moves away from it.
            if (UIInput.selection != null)
            {
                UIInput.selection.RemoveFocus();
                UIInput.selection = null;
            }
            // 通过追踪射线需找下一个焦点选项
            GameObject btn = TraceNextFocusUIItem(m_Cursor.transform.position, dir);
            if (btn != null)
            {
                if (btn.GetComponent<UIInput>() != null)
                {
                    // For input boxes, the target is shifted right by half the collider's x extent
                    // and down by half its y extent in screen space, rather than sitting at the
                    // box's centre.
                    Vector3 targetPos = mCamera.WorldToScreenPoint(btn.transform.position);
                    targetPos.x += btn.GetComponent<BoxCollider>().extents.x / 2;
                    targetPos.y -= btn.GetComponent<BoxCollider>().extents.y / 2;

                    CursorTargetPos = mCamera.ScreenToWorldPoint(targetPos);
                }
                else
                {
                    CursorTargetPos = btn.transform.position;
                }
            }
            else
            {
                //往最后的方向增加一定距离
                curCursorPos += dir.normalized * TraceLength;
                // With no item found, the cursor's screen position is pushed TraceLength pixels
                // along the key direction and then checked against the screen margin below.
                bOutScreen = true;
            }            
        }
        if(bOutScreen)
        {
            Vector3 view = mCamera.ScreenToViewportPoint(curCursorPos);
            // The nudge is kept only inside a 2% viewport margin; otherwise the target stays where
            // it was.
            if (view.x <= 0.98f && view.x >= 0.02f && view.y <= 0.98f && view.y >= 0.02f)
            {
                CursorTargetPos = mCamera.ScreenToWorldPoint(curCursorPos);
            }
        }
        if (m_Cursor != null)
        {
            Vector3 target = mCamera.WorldToScreenPoint(CursorTargetPos);
            Vector3 cursor = mCamera.WorldToScreenPoint(m_Cursor.transform.position);
            float distance = Vector3.Distance(target, cursor);
            // Speed scales with distance, which gives an ease-out. At 100 px away and 0.016 s per
            // frame, the step is 5 * 100 * 0.016 = 8 px.
            float move = MOV_SPEED * distance;
            float speed = move * Time.deltaTime;
            // If the step would overshoot, which happens with a frame of 0.2 s or longer, the
            // cursor snaps to the target without ShowSelect. ShowSelect runs on every frame that
            // the cursor sits within 3 px.
            if (speed < distance)
            {
                if (distance > 3)
                {
                    Vector3 dis = target - cursor;
                    cursor += dis.normalized * move * Time.deltaTime;
                    m_Cursor.transform.position = mCamera.ScreenToWorldPoint(cursor);
                }
                else
                {
                    m_Cursor.transform.position = CursorTargetPos;
                    ShowSelect();
                }
            }
            else
            {
                m_Cursor.transform.position = CursorTargetPos;
            }
        }
        // Return, keypad Enter, button 0 of joysticks 1 to 4 and four raw numeric key codes all
        // act as confirm.
        if (Input.GetKeyDown(KeyCode.Return) ||
            Input.GetKeyDown(KeyCode.Joystick1Button0) ||
            Input.GetKeyDown(KeyCode.Joystick2Button0) ||
            Input.GetKeyDown((KeyCode)10) ||
            Input.GetKeyDown((KeyCode)23) ||
            Input.GetKeyDown((KeyCode)26) ||
            Input.GetKeyDown((KeyCode)66) ||
            Input.GetKeyDown(KeyCode.Joystick3Button0) ||
            Input.GetKeyDown(KeyCode.Joystick4Button0) ||
            Input.GetKeyDown(KeyCode.KeypadEnter)
        )
        {
            ClickBtn();
        }
    }

    private void ShowSelect()
    {
        // Raycasts through NGUI's UICamera at the cursor. The previous button is always reset, but
        // m_CurSelectBtn only changes when a UIButton is hit, so pointing at nothing leaves no
        // highlight.
        Vector3 cursor = mCamera.WorldToScreenPoint(m_Cursor.transform.position);
        GameObject cursel = UICamera.Raycast(cursor) ? UICamera.lastHit.collider.gameObject : null;
        UIButton btn = null;
        if (m_CurSelectBtn != null)
        {
            m_CurSelectBtn.state = UIButtonColor.State.Normal;
        }
        // 获取下一个按钮
        if (cursel != null)
        {
            btn = cursel.GetComponent<UIButton>();
            if (btn != null)
            {
                m_CurSelectBtn = btn;
                m_CurSelectBtn.state = UIButtonColor.State.Hover;
            }
        }
    }

    /// <summary>
    /// 获取按钮的类型
    /// </summary>
    UIItemType GetUIItemType(GameObject btn)
    {
        // Checks run in the order input box, slider, button, so an object with several of these
        // components is classed by the first enabled one.
        if (btn == null)
        {
            return UIItemType.Num;
        }

        UIInput input = btn.GetComponent<UIInput>();
        if (input != null && input.enabled)
        {
            return UIItemType.InputBox;
        }
        UISlider tmp = btn.GetComponent<UISlider>();
        if (tmp != null && tmp.enabled)
        {
            return UIItemType.Slider;
        }
        UIButton button = btn.GetComponent<UIButton>();
        if (button != null && button.enabled)
        {
            return UIItemType.Button;
        }
        return UIItemType.Num;
    }

    /// <summary>
    /// 追踪下一个需要焦点的UI元素
    /// </summary>
    GameObject TraceNextFocusUIItem(Vector3 startPos,Vector3 dir)
    {
        // Normalised so that each ray sample advances exactly TraceLength pixels.
        dir.Normalize();

        Vector3 CurCursorPos = mCamera.WorldToScreenPoint(startPos);
        GameObject curBtn = UICamera.Raycast(CurCursorPos) ? UICamera.lastHit.collider.gameObject : null;
        
        // An item classed as Num under the cursor counts as no current item.
        UIItemType item_type = GetUIItemType(curBtn);
        if (item_type == UIItemType.Num)
        {
            curBtn = null;
        }

        // Thirteen directions: the key direction plus pairs rotated ±10°, ±20° and so on up to
        // ±60° about the screen's z axis. The straight ray is tried first, then the spread widens.
        int traceNum = 13;
        Vector3[] traceDir = new Vector3[traceNum];
        traceDir[0] = dir;
        int iCount = 1;
        for (int i = 1; i < traceNum; i+=2)
        {
            traceDir[i] = Quaternion.Euler(0, 0, 10 * iCount) * traceDir[0];
            traceDir[i + 1] = Quaternion.Euler(0, 0, -10 * iCount) * traceDir[0];
            iCount++;
        }

        UIItemType _curBtnType = GetUIItemType(curBtn);
        // From a slider, only the straight ray is traced.
        if (_curBtnType == UIItemType.Slider)
        {
            traceNum = 1;
        }

        for(int i = 0;i < traceNum;i++)
        {
            Vector3 tmpRay = CurCursorPos + traceDir[i] * TraceLength;
            while (true)
            {
                GameObject nextSel = UICamera.Raycast(tmpRay) ? UICamera.lastHit.collider.gameObject : null;
                UIItemType _nextSelType = GetUIItemType(nextSel);
                // Any hit classed as Num is dropped.
                if (_nextSelType < UIItemType.Button || _nextSelType >= UIItemType.Num)
                {
                    nextSel = null;
                }
                // With no current item, the first on-screen hit along the ray is taken.
                if (curBtn == null && nextSel != null)
                {
                    //如果下一个按钮的位置已经是屏幕外了，则这个按钮是无效的
                    if (PosIsOutofScreen(mCamera.WorldToScreenPoint(nextSel.transform.position)))
                        break;
                    return nextSel;
                }
                // A hit on the current item is skipped and the march goes on. A different item
                // whose centre is off screen ends only this direction.
                if (curBtn != null&& nextSel != null && curBtn != nextSel)
                {
                    //如果下一个按钮的位置已经是屏幕外了，则这个按钮是无效的
                    if (PosIsOutofScreen(mCamera.WorldToScreenPoint(nextSel.transform.position)))
                        break;

                    BoxCollider curBx = curBtn.GetComponent<BoxCollider>();
                    BoxCollider nextBx = nextSel.GetComponent<BoxCollider>();
                    if (nextBx != null && curBx != null)
                    {
                        Vector3 nextBtnPos = mCamera.WorldToScreenPoint(nextSel.transform.position);
                        Vector3 curBtnPos = mCamera.WorldToScreenPoint(curBtn.transform.position);
                        float curDist = Vector3.Distance(nextBtnPos, curBtnPos);
                        // Overlap test: the centres are closer than the sum of the two colliders'
                        // extent lengths.
                        float colliderDist = curBx.extents.magnitude + nextBx.extents.magnitude;
                        // When overlapping items differ on the pressed axis by no more than the
                        // next item's extent (x for left/right, y for up/down), the whole search
                        // returns null without trying the remaining directions.
                        if (curDist <= colliderDist)
                        {
                            //如果按钮的距离小于碰撞体半径的和
                            //判断两个按钮是否在一条直线上
                            if (dir.x != 0)
                            {
                                if (Mathf.Abs(nextBtnPos.x - curBtnPos.x) <= nextBx.extents.x)
                                    return null;
                            }
                            if (dir.y != 0)
                            {
                                if (Mathf.Abs(nextBtnPos.y - curBtnPos.y) <= nextBx.extents.y)
                                    return null;
                            }
                        }
                    }
                    return nextSel;
                }
                // Moves one step; the march along this direction ends once the sample point leaves
                // the screen.
                tmpRay += traceDir[i] * TraceLength;
                
                if (PosIsOutofScreen(tmpRay))
                    break;
            }
        }
        // Returns null when every direction runs off screen without a usable hit.
        return null;
    }

    bool PosIsOutofScreen(Vector3 _pos)
    {
        // Points lying exactly on an edge count as outside.
        if (_pos.x >= Screen.width || _pos.x <= 0 || _pos.y >= Screen.height || _pos.y <= 0)
            return true;
        return false;
    }

    /// <summary>
    /// 触发当前焦点的事件
    /// </summary>
    void ClickBtn()
    {
        try
        {
            // Each widget type gets its own NGUI event. Buttons get OnClick and input boxes get
            // OnSelect(true). Sliders get OnClick, then OnPress(true) after lastTouchPosition is
            // set to the cursor, so the press is read at that screen point.
            Vector3 CurCursorPos = mCamera.WorldToScreenPoint(m_Cursor.transform.position);
            GameObject curBtn = UICamera.Raycast(CurCursorPos) ? UICamera.lastHit.collider.gameObject : null;
            if (curBtn != null)
            {
                switch (GetUIItemType(curBtn))
                {
                    case UIItemType.Slider:
                        {
                            UICamera.Notify(curBtn, "OnClick", null);
                            UICamera.lastTouchPosition = CurCursorPos;
                            UICamera.Notify(curBtn, "OnPress", true);
                        }
                        break;
                    case UIItemType.Button:
                        {
                            UICamera.Notify(curBtn, "OnClick", null);
                        }
                        break;
                    case UIItemType.InputBox:
                        {
                            UICamera.Notify(curBtn, "OnSelect", true);
                        }
                        break;
                }
            }
        }
        catch (System.Exception e)
        {
            // Exceptions from the widget handlers are logged and not rethrown.
            Debug.LogError("Exception: UI_Input_TV.ClickBtn().err: "+e.Message);
        }        
    }

    /// <summary>
    /// 通过按键获取按键的方向
    /// </summary>
    Vector3 GetKeyDownDir()
    {
        // Only one direction is read per frame, checked in the order up, down, left, right;
        // Vector3.zero means no arrow was pressed.
        if(Input.GetKeyDown(KeyCode.UpArrow))
        {
            return Vector3.up;
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            return Vector3.down;
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            return Vector3.left;
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            return Vector3.right;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Turning this off freezes the cursor and ignores confirm keys, because Update returns early.
    /// </summary>
    public void EnalbeCursor(bool ok)
    {
        m_IsCursorEnabled = ok;
    }

    /// <summary>
    /// Sets only the target; the cursor glides there on later frames while IsCursorMoving is set.
    /// </summary>
    public void SetCursorWorldPos(Vector3 _pos)
    {
        CursorTargetPos = _pos;
    }
}
