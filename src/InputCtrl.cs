/*
 * Merges mouse and single-finger touch input into one per-frame status and position that other
 * code polls through the getters. Update rebuilds the status from scratch each frame, so TOUCH,
 * TOUCHUP, SWAIP and DOUBLETAP each last only for the frame they happen on, and a press held still
 * reads as NULL. Press, drag and release flags, plus a double-tap timer, carry state between
 * frames.
 */
using UnityEngine;

public class InputCtrl : MonoBehaviour
{
	public enum TouchStatus
	{
		NULL,
		TOUCH,
		TOUCHUP,
		DOUBLETAP,
		SWAIP,
		PINCI_IN,
		PINCI_OUT,
	}

	TouchStatus m_TouchStatus;

    private Vector2 m_TouchPos = Vector2.zero;
    private Vector2 m_MoveVec = Vector2.zero;

    private bool isDoubleTapStart = false;
    private bool isDoubleTapEnd = false;
    private float doubleTapTime = 0f;

    private bool onMouseDownFlg = false;
    private bool onMouseMoveFlg = false;

    private Camera m_Camera;

    void Awake()
    {
        m_Camera = GameData.GetMainCamera().GetComponent<Camera>();
    }

    // Use this for initialization
    void Start()
    {
    }

    public TouchStatus GetTouchStatus()
    {
        return m_TouchStatus;
    }

    public Vector2 GetToutchPos()
    {
        return m_TouchPos;
    }

    public Vector3 GetWoldToutchPos()
    {
        // The Vector2 becomes a Vector3 with z set to 0, which ScreenToWorldPoint treats as zero
        // distance from the camera. With an orthographic camera, that gives the point under the
        // touch on the camera plane.
        return m_Camera.ScreenToWorldPoint(m_TouchPos);
    }

    public Vector2 GetMoveVec()
    {
        return m_MoveVec;
    }

    /// <summary>
    /// Pointer position from the previous frame while pressed; the swipe test and m_MoveVec both
    /// measure from it.
    /// </summary>
    Vector2 TouchPosF = Vector2.zero;

    // Update is called once per frame
    void Update()
    {
        // While paused, the previous status and position are kept.
        if (GameData.IsPause())
        {
            return;
        }

        Vector2 iTouchPos = Vector2.zero;
        TouchStatus iTouchStatus = TouchStatus.NULL;

        if (onMouseDownFlg)
        {
            // Movement is measured per frame. Going from (100,200) to (130,200) gives a distance
            // of 30, which exceeds 15, so the status is SWAIP and m_MoveVec is (-30,0), previous
            // minus current.
            iTouchPos = Input.mousePosition;
            // タッチ移動距離算出
            if (Vector2.Distance(TouchPosF, iTouchPos) > 15.0f)
            {
                onMouseMoveFlg = true;

                iTouchStatus = TouchStatus.SWAIP;
            }

            m_MoveVec.x = TouchPosF.x - Input.mousePosition.x;
            m_MoveVec.y = TouchPosF.y - Input.mousePosition.y;
            TouchPosF = Input.mousePosition;
        }

        // A mouse press takes precedence, and touch is checked only on frames with no mouse press.
        if (Input.GetMouseButtonDown(0))
        {
            iTouchPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y);
            TouchPosF = iTouchPos;
            iTouchStatus = TouchStatus.TOUCH;
            onMouseDownFlg = true;
        }
        else if (Input.touchCount == 1)
        {
            Touch touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began)
            {
                iTouchPos = touch.position;
                TouchPosF = iTouchPos;

                if (touch.tapCount == 1)
                {
                    iTouchStatus = TouchStatus.TOUCH;
                    onMouseDownFlg = true;
                }
                else if (touch.tapCount == 2)
                {
                    // A second tap reported by the touch system becomes DOUBLETAP directly and
                    // does not start a drag.
                    iTouchStatus = TouchStatus.DOUBLETAP;
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            iTouchPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

            // A release after a drag reports NULL instead of TOUCHUP.
            if (onMouseMoveFlg)
            {
                iTouchStatus = TouchStatus.NULL;
            }
            else
            {
                iTouchStatus = TouchStatus.TOUCHUP;
            }
            onMouseDownFlg = false;
            onMouseMoveFlg = false;
        }
        else if (Input.touchCount == 1)
        {
            Touch touch = Input.touches[0];
            if (touch.phase == TouchPhase.Ended)
            {
                iTouchPos = touch.position;
                if (onMouseMoveFlg)
                {
                    iTouchStatus = TouchStatus.NULL;
                }
                else
                {
                    iTouchStatus = TouchStatus.TOUCHUP;
                }
                onMouseDownFlg = false;
                onMouseMoveFlg = false;
            }
        }

        // DoubleTap判定
        if (iTouchStatus == TouchStatus.TOUCHUP && isDoubleTapEnd)
        {
            // The release that follows a detected double tap is swallowed.
            isDoubleTapEnd = false;
            isDoubleTapStart = false;
            doubleTapTime = 0f;
            iTouchStatus = TouchStatus.NULL;
        }

        if (isDoubleTapStart && iTouchStatus != TouchStatus.DOUBLETAP)
        {
            // After a TOUCH, a second TOUCH within 0.3 s of summed frame time becomes DOUBLETAP;
            // past 0.3 s the wait is dropped.
            doubleTapTime += Time.deltaTime;

            // ダブルタップ可能な時間を設定できます。
            if (doubleTapTime < 0.3f)
            {
                if (iTouchStatus == TouchStatus.TOUCH)
                {
                    isDoubleTapStart = false;
                    isDoubleTapEnd = true;
                    doubleTapTime = 0f;
                    iTouchStatus = TouchStatus.DOUBLETAP;
                }
            } else
            {
                isDoubleTapStart = false;
                doubleTapTime = 0f;
            }

        } else if (iTouchStatus == TouchStatus.TOUCH)
        {
            // A fresh TOUCH starts the double-tap wait.
            isDoubleTapStart = true;
        }

        m_TouchPos = iTouchPos;
        m_TouchStatus = iTouchStatus;
    }

}
