/*
 * Lets the player stir with a dragged utensil that is kept inside a box. Each drag moves it only
 * for about one second of drag frames. Tool.AriseTool calls NewTime to allow another second. Once
 * NewTime has been called more than four times and the time is used up, stirring completes through
 * GameController006.
 */
using UnityEngine;

public class Shaozi : MonoBehaviour
{
    public float yMax;
    public float yMin;
    public float xMax;
    public float xMin;

    private GameObject wuqi;

    public GameObject tip;

    private float dragTime;
    private int dragCount;

    void Start()
    {
        wuqi = transform.Find("wuqi").gameObject;
        // Detached so that it stays in place in the world while this object moves.
        wuqi.transform.parent = null;
    }

    void OnMouseDown()
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos = LimitPos(mousePos);
        // The offset is added after clamping, so with an xMax of 5 a press at x 4 lands at 6. A
        // drag adds 3 before clamping and so stays within xMax.
        transform.localPosition = new Vector3(mousePos.x + 2, mousePos.y, 0);
    }

    public void NewTime()
    {
        dragTime = 0;
        dragCount++;
    }

    void OnMouseDrag()
    {
        if (dragTime > 1)
        {
            tip.SetActive(false);
            if (dragCount > 4)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                transform.Find("shanguang").gameObject.SetActive(true);
                GameController006._instance.ShaoziComplete();
            }
            return;
        }

        dragTime += Time.deltaTime;

        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.x += 3;

        mousePos = LimitPos(mousePos);

        transform.localPosition = new Vector3(mousePos.x, mousePos.y, 0);

        wuqi.SetActive(true);
    }

    Vector3 LimitPos(Vector3 pos)
    {
        Vector3 tempPos = pos;
        if (tempPos.x >= xMax)
        {
            tempPos.x = xMax;
        }

        if (tempPos.x <= xMin)
        {
            tempPos.x = xMin;
        }

        if (tempPos.y <= yMin)
        {
            tempPos.y = yMin;
        }

        if (tempPos.y >= yMax)
        {
            tempPos.y = yMax;
        }

        return tempPos;
    }
}
