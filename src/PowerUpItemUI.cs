using UnityEngine;

/// <summary>
/// a script for UI , used to be attached under each character.
/// this script will change the UI of this character according to the power up that the character has
/// </summary>
public class PowerUpItemUI : MonoBehaviour
{

    public Sprite shoes;
    public Sprite banana;
    public Sprite powder;
    public Sprite ball;

    /// <summary>
    /// the text child of this UI
    /// </summary>
    public GameObject nameText;
    /// <summary>
    /// the image of the icon that shows which power up is the character have
    /// </summary>
    public GameObject itemImage;


    // Use this for initialization
    void Start()
    {
        nameText = transform.Find("Text").gameObject;
        itemImage = transform.Find("Image").gameObject;
        if (itemImage == null || nameText == null)
        {
            Debug.Log("Error, not text or image child attached");
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Accepts a power-up tag, or "null" to clear the slot. Returns false and leaves the icon
    /// unchanged for any other string.
    /// </summary>
    public bool setPowerItemUI(string name = "null")
    {

        if (name == "Sneaker")
        {
            setSprite(shoes);
        }
        else if (name == "Banana")
        {
            setSprite(banana);
        }
        else if (name == "Powder")
        {
            setSprite(powder);
        }
        else if (name == "Ball")
        {
            setSprite(ball);
        }
        else if (name == "null")
        {
            setSprite();
        }
        else
        {
            return false;
        }
        return true;

    }

    /// <summary>
    /// display the icon of the poweritem
    /// </summary>
    /// <param name="sprite"></param>
    public void setSprite(Sprite sprite = null)
    {
        // A null sprite hides the image by setting alpha to 0, so no blank white box appears; any
        // other sprite sets alpha back to 1.
        if (sprite == null)
        {
            Color c = itemImage.GetComponent<UnityEngine.UI.Image>().color;
            c.a = 0;
            itemImage.GetComponent<UnityEngine.UI.Image>().color = c;
        }
        else
        {
            Color c = itemImage.GetComponent<UnityEngine.UI.Image>().color;
            c.a = 1;
            itemImage.GetComponent<UnityEngine.UI.Image>().color = c;
        }
        itemImage.GetComponent<UnityEngine.UI.Image>().sprite = sprite;
    }

}
