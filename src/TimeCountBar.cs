/*
 * Shows a time bar whose filled length follows a count. The outer grid fixes the full cell size,
 * the Bar child's grid cell width is the filled part, and the bar and text are visible only while
 * the count is above zero. Holding the 1 key runs a test fill that climbs to 30 and wraps back to
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCountBar : MonoBehaviour
{
    public GridLayoutGroup gridLayer, childGridLayer;

    public GameObject bar, text;

    public float maxGridLength = 200f;
    public float maxGridWidth = 30f;

    float test = 1;

    // Use this for initialization
    void Start()
    {
        gridLayer = this.GetComponent<GridLayoutGroup>();
        childGridLayer = this.transform.Find("Bar").gameObject.GetComponent<GridLayoutGroup>();
        bar = this.transform.Find("Bar").gameObject;
        text = this.transform.Find("timeCountText").gameObject;
        
        gridLayer.cellSize = new Vector2(maxGridLength, maxGridWidth);
        // Starts empty and invisible until setTimeBar gets a positive count.
        setCurrentGripLen(0f);
        setUIAlpha(0);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey("1"))
        {
            test += 0.5f;
            setTimeBar(test, 30f);
            if (test >= 30f)
            {
                test = 0f;
            }
        }
    }

    public void setTimeBar(float timeCount, float maxTime)
    {
        if(timeCount <= 0){
            setUIAlpha(0);
        }else{
            setUIAlpha(1);
        }
        if (timeCount >= maxTime)
        {
            setCurrentGripLen(maxGridLength);
        }
        else
        {
            // The fill is timeCount over maxTime of the full length, capped at the full length; 15
            // of 30 gives 100 of 200.
            setCurrentGripLen(timeCount / maxTime * maxGridLength);
        }
    }

    public void setCurrentGripLen(float currentLen)
    {
        if (childGridLayer == null)
        {
            Debug.Log("Error, no child grid attached");
            return;
        }

        childGridLayer.cellSize = new Vector2(currentLen, maxGridWidth);
    }


    public void setUIAlpha(float alpha)
    {
        if (bar == null || text == null) { return; }

        // Colors are structs, so each is copied, given the new alpha and assigned back.
        Color cl = bar.GetComponent<Image>().color;
        Color cl2 = text.GetComponent<Text>().color;
        cl.a = alpha;
        cl2.a = alpha;

        bar.GetComponent<Image>().color = cl;
        text.GetComponent<Text>().color = cl2;
    }
}
