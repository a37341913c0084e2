/*
 * Lets the player move, rotate and resize a sticker, and mirrors each change into the
 * DecoratedMainStoneData lists at the sticker's sibling index. The first child is a control frame.
 * A touch shows it and starts a coroutine that, after about 3 s without edits, fades it, calls
 * Apply and hides it. canDisableDecor pauses that countdown while a drag or resize runs, and each
 * edit resets the countdown to zero. Sibling order must match list order, because every write and
 * the removal in Delete use GetSiblingIndex.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sticker : MonoBehaviour, IPointerDownHandler, IDragHandler, IEndDragHandler {

    /// <summary>
    /// Drag bounds. Start replaces them only when the canvas has a MainStoneDecorationMenu child;
    /// otherwise the inspector values stay.
    /// </summary>
    public Transform topLimit;
    public Transform bottomLimit;
    public Transform leftLimit;
    public Transform rightLimit;

    /// <summary>
    /// Size clamps for resizing. minWidth is also the growth rate per world unit of pointer
    /// distance and the base for the frame's scale.
    /// </summary>
    public float maxWidth;
    public float maxHeight;
    public float minWidth;
    public float minHeight;

    private Vector2 curDist = new Vector2(0f, 0f);
    private Vector2 prevDist = new Vector2(0f, 0f);
    private float touchDelta = 0f;
    private float newWidth;
    private float newHeight;

    /// <summary>
    /// Dragging moves the sticker only while the frame is shown; Apply turns this off.
    /// </summary>
    private bool dragEnabled = false;

    private bool canDisableDecor = true;

    /// <summary>
    /// Idle time, counted in 0.2 s steps by the hide coroutine.
    /// </summary>
    private float disableDecorationTimerCounter = 0f;
    private Coroutine currentCoroutine;

    private void Start()
    {
		// Find must return an active object named Canvas, or canvas.transform throws.
		GameObject canvas = GameObject.Find("Canvas"); 
        if (canvas.transform.Find("MainStoneDecorationMenu")) {
            topLimit = canvas.transform.Find("MainStoneDecorationMenu/TopLimitStickerDrag");
            bottomLimit =  canvas.transform.Find("MainStoneDecorationMenu/BottomLimitStickerDrag");
            leftLimit =  canvas.transform.Find("MainStoneDecorationMenu/LeftLimitStickerDrag");
            rightLimit = canvas.transform.Find("MainStoneDecorationMenu/RigthtLimitStickerDrag");
        }
        ShowDecorationTransform();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        ShowDecorationTransform();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (dragEnabled)
        {
            canDisableDecor = false;
            disableDecorationTimerCounter = 0f;

            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos.z = 10;
        
            // Each axis is clamped on its own to the limit objects' world positions; a pointer
            // above topLimit keeps its x but takes topLimit's y.
            if (pos.y > topLimit.position.y) {
                pos.y = topLimit.position.y;
            } 
            if (pos.y < bottomLimit.position.y) {
                pos.y = bottomLimit.position.y;
            } 
            if (pos.x < leftLimit.position.x) {
                pos.x = leftLimit.position.x;
            }
            if (pos.x > rightLimit.position.x) {
                pos.x = rightLimit.position.x;
            }
        
            transform.position = pos;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The drop position, size and rotation are written at this sticker's sibling index, so
        // each list must already hold an entry there.
        GlobalVariables.DecoratedMainStoneData.stickerPositions[transform.GetSiblingIndex()] = transform.GetComponent<RectTransform>().anchoredPosition3D;
        GlobalVariables.DecoratedMainStoneData.stickerDeltaSizes[transform.GetSiblingIndex()] = transform.GetComponent<RectTransform>().sizeDelta;
        GlobalVariables.DecoratedMainStoneData.stickerRotations[transform.GetSiblingIndex()] = transform.GetComponent<RectTransform>().rotation;
        canDisableDecor = true;
    }

    // Rotate the stickers accroding to drag direction and resize them
    public void PointerDragRotateAndScale() {
        disableDecorationTimerCounter = 0f;
        canDisableDecor = false;
        Vector2 curPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 objectPos = transform.position;
        // Angle of the vector from pointer to sticker, in degrees, minus 135. For example, a
        // pointer down-right at 45° gives the vector (-1, 1), an angle of 135° and a rotation of
        // 0.
        transform.rotation = Quaternion.Euler(0, 0, (Mathf.Atan2(objectPos.y-curPos.y, objectPos.x-curPos.x)*180/Mathf.PI)-135);
        Debug.Log("ROTIRAM");
        
        // Resetting the world rotation of the three buttons keeps them upright while the sticker
        // turns.
        transform.Find("StickerControlRect/Resize").rotation = Quaternion.identity;
        transform.Find("StickerControlRect/Apply").rotation = Quaternion.identity;
        transform.Find("StickerControlRect/Delete").rotation = Quaternion.identity;

        // Distance from sticker to pointer in world units; size grows with it, so minWidth 100 and
        // distance 1.5 give 150 before clamping.
        touchDelta =  Mathf.Sqrt(Mathf.Pow(curPos.x-objectPos.x, 2f) + Mathf.Pow(curPos.y-objectPos.y, 2f));
        newWidth = minWidth * touchDelta;
        newHeight = minWidth * touchDelta;

        if (newHeight > maxHeight) {
            newHeight = maxHeight;
        }

        if (newHeight < minHeight) {
            newHeight = minHeight;
        }

        if (newWidth > maxWidth) {
           newWidth = maxWidth;
        }

        if (newWidth < minWidth) {
            newWidth = minWidth;
        }

        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(newWidth, newHeight);
        // The frame child is scaled by the ratio to the minimum size, so at the minimum its scale
        // is 1.
        transform.GetChild(0).localScale = new Vector3(newWidth/minWidth, newHeight/minHeight, 1f);
        canDisableDecor = true;
    }

    // Show sticker decoration transform (to drag and resize)
    public void ShowDecorationTransform() {
        // Stopping the previous countdown first keeps one hide coroutine per sticker.
        if (this.currentCoroutine != null) {
		    StopCoroutine(this.currentCoroutine);
        }
		disableDecorationTimerCounter = 0;
        dragEnabled = true;
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(0).GetComponent<CanvasGroup>().alpha = 1f;

		currentCoroutine = StartCoroutine(DisableDecorationTransformAfterTime(3f));
    }
    // Hide decoration transform and store the sticker's size and rotation
    public void Apply() {
        dragEnabled = false;
        transform.GetChild(0).gameObject.SetActive(false);
        GlobalVariables.DecoratedMainStoneData.stickerDeltaSizes[transform.GetSiblingIndex()] = transform.GetComponent<RectTransform>().sizeDelta;
        GlobalVariables.DecoratedMainStoneData.stickerRotations[transform.GetSiblingIndex()] = transform.GetComponent<RectTransform>().rotation;
    }
    // Delete sticker by a tap on X
    public void Delete() {
        int index = transform.GetSiblingIndex();
        // All four lists lose the same index to stay aligned; once the object is destroyed, later
        // siblings' indexes drop by one to match.
        GlobalVariables.DecoratedMainStoneData.stickers.RemoveAt(index);
        GlobalVariables.DecoratedMainStoneData.stickerPositions.RemoveAt(index);
        GlobalVariables.DecoratedMainStoneData.stickerDeltaSizes.RemoveAt(index);
        GlobalVariables.DecoratedMainStoneData.stickerRotations.RemoveAt(index);
        Destroy(this.gameObject, 0f);
    }

    private IEnumerator DisableDecorationTransformAfterTime(float f)
	{
        int counter = 0;
        float alpha = 1f;
		// The counter grows only while canDisableDecor is true, so only idle 0.2 s steps count
		// toward f.
		while (disableDecorationTimerCounter <= f)
		{
            yield return new WaitForSeconds(0.2f);
            if(canDisableDecor)
			    disableDecorationTimerCounter += 0.2f;
		}
        Debug.Log("Gasim decotrans");
		// Lowers the frame's alpha by a third every 0.03 s for 20 steps, then Apply hides the
		// frame and saves its size and rotation.
		while(counter < 20)
		{
			yield return new WaitForSeconds(0.03f);
			alpha -= (1f/3f);
			transform.GetChild(0).GetComponent<CanvasGroup>().alpha = alpha;
			counter++;
		}
		Apply();
		transform.GetChild(0).gameObject.SetActive(false);
	}
}
