/*
 * Handles one square of a dragged piece. Trigger callbacks record which grid cell the square is
 * over and set isStay; DragingScrpit checks isStay on every square, shows a preview with
 * changeNewColor and, on a valid drop, calls addBlock to fix the square in that cell.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragBlockScript : MonoBehaviour
{
    public bool isStay;
    private GameObject blockDefault;
    public Sprite sprBlockDefault;

    /// <summary>
    /// Turns the square into a placed block: it becomes a child of the cell, drops its physics,
    /// marks the cell full in the active mode's grid arrays and returns "row-col-" so the caller
    /// can chain the squares' positions into one string.
    /// </summary>
    public string addBlock(int typeColor)
    {
        blockDefault.GetComponent<SpriteRenderer>().sprite = sprBlockDefault;
        blockDefault.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        // The cell's collider is turned off once it holds a block, so it no longer registers
        // overlaps.
        blockDefault.GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<SpriteRenderer>().sortingOrder = 2;
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        transform.parent = blockDefault.transform;
        transform.localPosition = new Vector3(0, 0);
        Destroy(GetComponent<Rigidbody2D>());
        Destroy(GetComponent<BoxCollider2D>());
        string[] tempStr = blockDefault.name.Replace("DefaultBlock", string.Empty).Split('-');
        int row = int.Parse(tempStr[0]) - 1;
        int col = int.Parse(tempStr[1]) - 1;
        if (StaticScript.typePlay == 0)
        {
            ControllerScript.objArray[row][col] = 1;
            ControllerScript.colorArray[row][col] = typeColor;
        }
        else
        {
            ControllerChallengeScript.objArray[row][col] = 1;
            ControllerChallengeScript.colorArray[row][col] = typeColor;
        }
        return row + "-" + col + "-";
    }

    public void changeNewColor()
    {
        blockDefault.GetComponent<SpriteRenderer>().sprite = GetComponent<SpriteRenderer>().sprite;
        // Half alpha shows the piece's sprite on the cell as a drop preview.
        blockDefault.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);

    }
    public void changeDefaultColor()
    {
        blockDefault.GetComponent<SpriteRenderer>().sprite = sprBlockDefault;
        blockDefault.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 255);

    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        // Keeps the cell it stays over; addBlock places into this cell.
        blockDefault = coll.gameObject;
        isStay = true;
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        // Leaving a cell clears any preview drawn on it.
        coll.gameObject.GetComponent<SpriteRenderer>().sprite = sprBlockDefault;
        coll.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        isStay = false;
    }
}
