using UnityEngine;

public class Stagelight_Demo : MonoBehaviour
{
    [SerializeField]
    public GameObject light;
    private bool startDrag = false;

    private Vector2 previousUIPosition;
    private RectTransform rectTransform;
    private Canvas canvas;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        canvas = GetComponentInParent<Canvas>();
        // Seeds the previous position so the first drag frame has a reference point.
        previousUIPosition = Input.mousePosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (startDrag)
        {
            Vector2 currentPosition = Input.mousePosition;
            // Overlay canvases take a null camera; other modes take the canvas camera.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                canvas.transform as RectTransform,
                currentPosition,
                canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera,
                out Vector2 newPos
            );
            // newPos is in canvas-local space, so this follows the cursor only when this object is
            // a direct child of the canvas.
            rectTransform.localPosition = newPos;

            // Convert UI movement to world movement
            if (Camera.main != null) // Ensure you have a main camera or modify for your camera setup
            {
                // Using the light's depth makes screen movement map to world movement at that
                // depth.
                float distanceToCamera = Camera.main.WorldToScreenPoint(light.transform.position).z;
                Vector3 previousWorldPosition = Camera.main.ScreenToWorldPoint(new Vector3(previousUIPosition.x, previousUIPosition.y, distanceToCamera));
                Vector3 currentWorldPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, distanceToCamera));

                // Calculate world movement delta
                Vector3 worldMoveDelta = currentWorldPosition - previousWorldPosition;

                // Move the GameObject in the world by the calculated delta
                light.transform.position -= worldMoveDelta * 3.65f;
            }

            // Update previousUIPosition for the next frame
            previousUIPosition = Input.mousePosition;
        }
    }
    public void startDragLight()
    {
        startDrag = true;
        // Resetting here keeps the first frame's delta at zero instead of the jump since the last
        // drag.
        previousUIPosition = Input.mousePosition;
    }
    public void stopDragLight()
    {
        startDrag = false;

    }
}
