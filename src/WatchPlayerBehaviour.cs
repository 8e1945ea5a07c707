/*
 * Follows one player with a camera rig clamped to the map, and tweens the child "Main Camera" to
 * x=-1 or x=1 so the view shifts toward the side the player faces. Its static helpers work out map
 * edges from ScrollRpgToolBehaviour.instance and the visible edges from Camera.main's NGUI
 * corners; Watch2PlayersBehaviour relies on them too. When no map instance exists, the fixed edges
 * ±4.8 are used.
 */
using UnityEngine;

public class WatchPlayerBehaviour : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// Records whether the body's x scale was negative on the last unclamped frame, so the camera
    /// tween starts only when facing changes.
    /// </summary>
    public bool lastIsLeft = true;
    // Use this for initialization
    void Start()
    {
        target = Game.playerObject.transform; 
    }

    /// <summary>
    /// from is always the camera's current local position, so a tween cut short restarts from
    /// wherever the camera has reached.
    /// </summary>
    private TweenPosition enableTween()
    {
        Transform mainCam = transform.Find("Main Camera");
        TweenPosition tp = mainCam.GetComponent<TweenPosition>();
        if (tp == null)
        {
            tp = mainCam.gameObject.AddComponent<TweenPosition>();
        }
        else
        {
            
        }

        tp.from = mainCam.localPosition;
        tp.duration = 0.7f;
        return tp;
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null && GameObject.Find("Tile") != null)
        {
            Vector3 pos = target.transform.localPosition;
            float camX = Camera.main.transform.localPosition.x;
            float left_x = getLeftX() - camX;
            float right_x = getRightX() - camX;
            if (pos.x < left_x)
            {
                pos.x = left_x;
            }
            else if (pos.x > right_x)
            {
                pos.x = right_x;
            }
            else
            {
                // Triggers on a facing flip: a positive scale while lastIsLeft, or a negative one
                // while not. A negative scale sends the camera to x=-1 and a positive one to x=1,
                // both at y 5 and z -11.
                if ((target.transform.Find("body").localScale.x > 0 && lastIsLeft) || (target.transform.Find("body").localScale.x < 0 && !lastIsLeft))
                {
                    TweenPosition tp = enableTween();
                    if (target.transform.Find("body").localScale.x < 0)
                    {
                        tp.to = new Vector3(-1,5,-11);
                    }
                    else
                    {
                        tp.to = new Vector3(1, 5, -11);
                    }
                    
                    // ResetToBeginning followed by enabling restarts the tween from its from
                    // position.
                    tp.ResetToBeginning();
                    tp.enabled = true;
                }

                // Updated only in the unclamped branch, so a flip that happens while pinned at a
                // map edge is acted on once the player is back in range.
                lastIsLeft = target.transform.Find("body").localScale.x < 0;
            }
            pos.y = this.transform.localPosition.y;
            pos.z = this.transform.localPosition.z;
            this.transform.localPosition = pos;

            if (pos.x > getLeftX() && pos.x < getRightX())
            {
                InputPad.moveAfterMap(pos);
            }

        }
     }

    /// <summary>
    /// Half the visible width in world units; corners at -6 and 6 give 6.
    /// </summary>
    public static float getHalfWidth()
    {
        Vector3[] corners = NGUITools.GetWorldCorners(Camera.main);
        return (corners[2].x - corners[0].x) / 2;
    }

    /// <summary>
    /// Leftmost rig x that keeps the view inside the map. For a map 30 wide with a half view of 6,
    /// it returns -15+6=-9, and getRightX returns 9.
    /// </summary>
    public static float getLeftX()
    {
        if (ScrollRpgToolBehaviour.instance == null)
            return -4.8f;
        ScrollRpgToolBehaviour map = ScrollRpgToolBehaviour.instance;
        
        float half_width = getHalfWidth();
        return -map.getTotalWidth() / 2 + half_width;
    }

    public static float getRightX()
    {
        if (ScrollRpgToolBehaviour.instance == null)
            return 4.8f;
        ScrollRpgToolBehaviour map = ScrollRpgToolBehaviour.instance;

        return map.getTotalWidth() / 2 - getHalfWidth();
    }

    /// <summary>
    /// Raw map edges with no allowance for the view width.
    /// </summary>
    public static float getLeftRegionX()
    {
        if (ScrollRpgToolBehaviour.instance == null)
            return -4.8f;
        ScrollRpgToolBehaviour map = ScrollRpgToolBehaviour.instance;

        return -map.getTotalWidth() / 2;
    }

    public static float getRightRegionX()
    {
        if (ScrollRpgToolBehaviour.instance == null)
            return 4.8f;
        ScrollRpgToolBehaviour map = ScrollRpgToolBehaviour.instance;

        return map.getTotalWidth() / 2;
    }

    /// <summary>
    /// Writes the current visible left and right world x from the camera's bottom-left and
    /// top-right corners.
    /// </summary>
    public static void getVisibleRect(out float left_x, out float right_x)
    {
        Vector3[] corners = NGUITools.GetWorldCorners(Camera.main);
        left_x = corners[0].x;
        right_x = corners[2].x;
    }
}
