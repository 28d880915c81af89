/*
 * Lets a grid cell be hit with the hammer: when hammer mode is on, a click parses the cell's
 * 1-based row and column from its name (e.g. "DefaultBlock3-5" gives row 2, col 4) and passes them
 * to the controller of the current mode.
 */
using UnityEngine;

public class DefaultBlockScript : MonoBehaviour
{
    private void OnMouseUp()
    {
        if (StaticScript.isUseHammer) // use hammer destroy block
        {
            string[] tempStr = name.Replace("DefaultBlock", string.Empty).Split('-');
            int row = int.Parse(tempStr[0]) - 1;
            int col = int.Parse(tempStr[1]) - 1;
            if (StaticScript.typePlay == 0)
            {
                transform.parent.parent.GetComponent<ControllerScript>().UsedHammer(row, col);
            }
            else
            {
                transform.parent.parent.GetComponent<ControllerChallengeScript>().UsedHammer(row, col);
            }
        }
    }
}
