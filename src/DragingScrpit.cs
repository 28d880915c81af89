/*
 * Drags a multi-square piece from one of three home slots onto the grid. OnMouseDown starts the
 * drag unless the controller is busy or the game is paused; Update moves the piece with the
 * pointer and previews the target cells while every square is over a cell; OnMouseUp either places
 * all squares through DragBlockScript.addBlock, tells the controller which slot emptied and
 * destroys the piece, or sends it back home. Classic mode (typePlay 0) uses ControllerScript and
 * challenge mode ControllerChallengeScript, where first-time players get tutorial steps.
 */
using UnityEngine;

public class DragingScrpit : MonoBehaviour
{
    private Vector3 touchPosition;
    private Vector3 offset;
    private Vector3 newPosition;
    private Vector3 objPosition;
    private bool isDown;
    public ControllerScript controlScript;
    public ControllerChallengeScript controlChallengerScript;
    /// <summary>
    /// -1 means no color was set, so Start picks one at random, 0 to 6.
    /// </summary>
    public int color = -1;
    public Sprite[] sprColor;
    public Sprite sprOver;

    private void Start()
    {
        // Home position: the start x, with y at -4; placement and return both use it.
        objPosition = new Vector3(transform.position.x, -4);
        if (color == -1)
        {
            color = Random.Range(0, 7);
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = sprColor[color];
        }
    }

    private void Update()
    {
        if (isDown)
        {
            touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            newPosition = touchPosition - offset;
            transform.position = new Vector3(newPosition.x, newPosition.y);
            bool tempIsOK = true;
            // Returns as soon as one square is off the grid, so no preview is drawn for a partial
            // fit.
            for (int i = 0; i < transform.childCount; i++)
            {
                if (!transform.GetChild(i).GetComponent<DragBlockScript>().isStay)
                {
                    tempIsOK = false;
                    return;
                }
            }
            if (tempIsOK)
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).GetComponent<DragBlockScript>().changeNewColor();
                }
            }
        }
    }

    private void OnMouseDown()
    {
        if ((StaticScript.typePlay == 1 && controlChallengerScript.isCalculate) || (StaticScript.typePlay == 0 && controlScript.isCalculate) || StaticScript.isPause)
        {
        }
        else
        {
            StaticScript.AddSound(8);
            StaticScript.isPlay = true;
            isDown = true;
            touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The extra 1.5 in y makes the piece jump 1.5 units above where it was grabbed, so the
            // finger does not cover it.
            offset = new Vector3(touchPosition.x - transform.position.x, touchPosition.y - transform.position.y - 1.5f);
            // Grows the piece to full size while dragged; it sits at 0.6 scale at home.
            iTween.ScaleTo(gameObject, new Vector3(1, 1), 0.001f);//Big
            if (StaticScript.isFirstPlayer && StaticScript.typePlay == 1)
            {
                if (StaticScript.scoreChallenge == 0)
                {
                    controlChallengerScript.Hand0(false);
                }
                else
                {
                    controlChallengerScript.Hand1(false);
                }
            }
        }

    }

    private void OnMouseUp()
    {
        if (isDown)
        {
            StaticScript.isPlay = false;
            isDown = false;
            bool tempIsOK = true;
            for (int i = 0; i < transform.childCount; i++)
            {
                if (!transform.GetChild(i).GetComponent<DragBlockScript>().isStay)
                {
                    tempIsOK = false;
                }
            }
            if (tempIsOK == true)
            {
                StaticScript.AddSound(4);
                int count = transform.childCount;
                string strPosition = string.Empty;
                // Squares are added from the last child to the first, so strPosition lists their
                // "row-col-" pieces in that order.
                for (int i = transform.childCount - 1; i >= 0; i--)
                {
                    strPosition += transform.GetChild(i).GetComponent<DragBlockScript>().addBlock(color);
                }

                if (StaticScript.typePlay == 0)
                {
                    // The home x tells which of the three slots (-0.75, 0.95, 2.65) the piece came
                    // from; that slot is marked empty with -1.
                    if (objPosition.x == -0.75f)
                    {  //position 0 not empty
                        ControllerScript.posBlockInScene[0] = -1;
                    }
                    if (objPosition.x == 0.95f)
                    {  //position 1 not empty
                        ControllerScript.posBlockInScene[1] = -1;
                    }
                    if (objPosition.x == 2.65f)
                    {  //position 2 not empty
                        ControllerScript.posBlockInScene[2] = -1;
                    }
                    // A new set of three pieces is made only once all three slots are empty.
                    if (ControllerScript.posBlockInScene[0] == -1 && ControllerScript.posBlockInScene[1] == -1 && ControllerScript.posBlockInScene[2] == -1)
                    {
                        controlScript.CreateBlockInScene(1, 1, 1);
                    }
                    controlScript.StartCheckBlockInScene(strPosition);
                    controlScript.UpdateScore(count, color);
                }
                else
                {
                    // First-time challenge player at score 0: the first tutorial ends and a new
                    // piece is made in slot 1.
                    if (StaticScript.isFirstPlayer && StaticScript.scoreChallenge == 0)
                    {
                        controlChallengerScript.EndTutorial0();
                        controlChallengerScript.CreateBlockPos1(15, false);
                        controlChallengerScript.UpdateScore(count, color);
                        controlChallengerScript.StartCheckBlockInScene(strPosition);
                    }
                    else if (StaticScript.isFirstPlayer)
                    {
                        controlChallengerScript.EndTutorial1(count, color, strPosition);
                        controlChallengerScript.CreateBlockPos1(-1, true);
                    }
                    else
                    {
                        // In challenge mode the emptied slot is refilled right away.
                        if (objPosition.x == -0.75f)
                        {  //position 0 not empty
                            controlChallengerScript.CreateBlockPos1(-1, true);
                        }
                        if (objPosition.x == 0.95f)
                        {  //position 1 not empty
                            controlChallengerScript.CreateBlockPos2(-1);
                        }
                        if (objPosition.x == 2.65f)
                        {  //position 2 not empty
                            controlChallengerScript.CreateBlockPos3(-1);
                        }
                        controlChallengerScript.UpdateScore(count, color);
                        controlChallengerScript.StartCheckBlockInScene(strPosition);
                    }
                }

                // The squares now belong to the grid cells, so only the empty piece is destroyed.
                Destroy(gameObject);

            }
            else
            {
                StaticScript.AddSound(5);
                // A failed drop moves the piece back to its home position and shrinks it to 0.6,
                // and the tutorial hand is shown again.
                iTween.MoveTo(gameObject, objPosition, 0.05f);
                iTween.ScaleTo(gameObject, new Vector3(0.6f, 0.6f), 0.005f);
                if (StaticScript.isFirstPlayer && StaticScript.typePlay == 1)
                {
                    if (StaticScript.scoreChallenge == 0)
                    {
                        controlChallengerScript.Hand0(true);
                    }
                    else
                    {
                        controlChallengerScript.Hand1(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows every square with the game-over sprite; ChangeToNotGameOver puts the color sprite
    /// back.
    /// </summary>
    public void ChangeToGameOver()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = sprOver;
        }
    }
    public void ChangeToNotGameOver()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = sprColor[color];
        }
    }
}
