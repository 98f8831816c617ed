/*
 * A horizontal follow camera. Each frame it eases toward the player's x, keeping its own y and z,
 * with the target clamped so the visible width stays inside the map borders. Awake measures that
 * visible width once, in world units, from two UI marker points.
 */
using UnityEngine;

public class CameraC : MonoBehaviour
{
    public Transform playerPos;
    public float smoothing = 6;
    private Vector3 target;

    // ScreenRange在不同设配上的范围（世界坐标）
    internal float screenWidthInWorld;
    public void Awake()
    {
        var screenLeft = GameObject.FindWithTag("UI_root").transform.Find("Unchanged/OperatPanel/ScreenLeftPoint");
        var screenR = screenLeft.root.Find("Unchanged/OperatPanel/ScreenRightPoint");

        // Example: if the marker points map to world x -4.5 and 4.5, the width is 9, and Update
        // clamps the camera x to [MapLeftBorderX + 4.5, MapRightBorderX - 4.5].
        screenWidthInWorld = Camera.main.ScreenToWorldPoint(screenR.position).x - Camera.main.ScreenToWorldPoint(screenLeft.position).x;
        Debug.Log("screenWidthInWorld  -- " + screenWidthInWorld);

        playerPos = GameObject.FindGameObjectWithTag("Player").transform;
    }
    void Start()
    {
        playerPos = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        if (playerPos == null)
        {
            return;
        }
        
        target.Set(Mathf.Clamp(playerPos.position.x, Definer.MapLeftBorderX + screenWidthInWorld / 2, Definer.MapRightBorderX - screenWidthInWorld / 2),transform.position.y,transform.position.z);
        // The factor is smoothing times deltaTime; at 60 fps that is 6/60 = 0.1, so the camera
        // closes 10% of the remaining gap each frame.
        transform.position = Vector3.Lerp(transform.position, target, smoothing * Time.deltaTime);
    }


    public void GoToNextLayer(Vector3 pos){
        transform.position = pos;
        // Subtracting forward * pos.z sets z to 0, so the player lands at the camera's x and 2.3
        // units below its y.
        playerPos.position = pos - Vector3.forward * pos.z + Vector3.down * 2.3f;
    }
}
