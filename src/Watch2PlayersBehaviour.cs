/*
 * Moves a camera rig to follow the midpoint of two players, clamped to map bounds taken from
 * WatchPlayerBehaviour. While the midpoint is in range, it zooms the orthographic camera between
 * 2.5 and 3.5 to keep both players in view. canMoveTo lets movement code refuse a step that would
 * widen the gap between the players once the camera is fully zoomed out. Awake stores the static
 * instance, and Start reads both Game player objects, which must exist by then.
 */
using UnityEngine;

public class Watch2PlayersBehaviour : MonoBehaviour
{
    public Transform target;
    public  Transform target2;
    public static Watch2PlayersBehaviour instance;
	// Use this for initialization
    void Start()
    {
        target = Game.playerObject.transform; 
        target2 = Game.player2Object.transform;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The first call creates the tween starting from the camera's current local position; later
    /// calls start from the previous tween's end, so moves chain. Each lasts 0.7 seconds.
    /// </summary>
    private TweenPosition enableTween()
    {
        Transform mainCam = transform.Find("Main Camera");
        TweenPosition tp = mainCam.GetComponent<TweenPosition>();
        if (tp == null)
        {
            tp = mainCam.gameObject.AddComponent<TweenPosition>();
            tp.from = mainCam.localPosition;
        }
        else
        {
            tp.from = tp.to;
        }
        tp.duration = 0.7f;
        return tp;
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null && GameObject.Find("Tile") != null)
        {
            // Midpoint of the two players; players at x=1 and x=5 give x=3.
            Vector3 pos = (target.localPosition + target2.localPosition)/2;
            float camX = Camera.main.transform.localPosition.x;
            // The map bounds are shifted by the main camera's local x offset before being compared
            // with the rig position.
            float left_x = WatchPlayerBehaviour.getLeftX() - camX;
            float right_x = WatchPlayerBehaviour.getRightX() - camX;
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
                // corners[0] is the view's bottom-left and corners[2] its top-right. With players
                // at x=0 and x=4 the limits become -1.5 and 6. The camera zooms out at 1 unit per
                // second while the left view edge lies right of -1.5 and the size is below 3.5. It
                // zooms in while the right view edge lies beyond 6 and the size is above 2.5.
                Vector3[] corners = NGUITools.GetWorldCorners(Camera.main);
                
                float left_limit = target.localPosition.x < target2.localPosition.x ? target.localPosition.x : target2.localPosition.x;
                float right_limit = target.localPosition.x > target2.localPosition.x ? target.localPosition.x : target2.localPosition.x;
                left_limit -= 1.5f;
                right_limit += 2f;
                if (corners[0].x > left_limit && Camera.main.orthographicSize < 3.5f)
                {
                    Camera.main.orthographicSize += 1 * Time.deltaTime;
                }
                else if (corners[2].x > right_limit && Camera.main.orthographicSize > 2.5f)
                {
                    Camera.main.orthographicSize -= 1 * Time.deltaTime;
                }
                
            }
            // Only x follows the players; the rig keeps its own y and z.
            pos.y = this.transform.localPosition.y;
            pos.z = this.transform.localPosition.z;
            this.transform.localPosition = pos;

            // InputPad is notified only when the position lies strictly inside the map bounds, not
            // when it sits on an edge.
            if (pos.x > WatchPlayerBehaviour.getLeftX() && pos.x < WatchPlayerBehaviour.getRightX())
            {
                InputPad.moveAfterMap(pos);
            }

        }
     }

    /// <summary>
    /// Any owner other than player one's object is treated as player two. The move is refused only
    /// when it increases the horizontal distance to the other player and the camera is already at
    /// size 3.5 or more. With players at 0 and 4 at size 3.5, moving player one to -1 gives 5 &gt;
    /// 4, so it returns false.
    /// </summary>
    public bool canMoveTo(GameObject owner, Vector3 pos)
    {
        if (owner == target.gameObject)
        {
         	 float old_diff = Mathf.Abs(target.localPosition.x - target2.localPosition.x);
             float diff = Mathf.Abs(pos.x - target2.localPosition.x);
             if (diff > old_diff && Camera.main.orthographicSize >= 3.5f)
             {
                 return false;
             }
             return true;
        }
        else
        {
            float old_diff = Mathf.Abs(target.localPosition.x - target2.localPosition.x);
            float diff  = Mathf.Abs(pos.x - target.localPosition.x);
            if (diff > old_diff && Camera.main.orthographicSize >= 3.5f)
            {
                return false;
            }
            return true;
        }

    }
}
