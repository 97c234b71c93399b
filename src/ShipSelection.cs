/*
 * Carousel for picking a spaceship. A horizontal swipe moves counter one step and sets
 * targetPosition, and Update then eases the grid toward it while setting dock and ship animator
 * flags for that direction. counter indexes shipAnimators, shipsUnlocked and shipUnlockPrices in
 * parallel, with ships spaced selectionValue apart on x. A locked ship swaps the launch button for
 * a price tab. ShipUnlocked spends coins, and ShipSelected saves the choice and returns to the
 * game after a short animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class ShipSelection : MonoBehaviour 
{
    public Vector3 targetPosition = new Vector3(0, 0, 0);
    public Vector3 targetRotation = new Vector3(0, 0, 0);

    public Animator dockAnimator;
    public Transform grid;
    public bool isSwipedLeft, isSwipedRight;

    public int counter;
    public int targetCounter;

    private bool isSelectionScreenDone;

    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;

    private bool isTouched = false;

    /// <summary>
    /// Spacing between ships along x. Ship n sits at grid x = -15.1 * n; for example n = 2 gives
    /// -30.2, so the grid moves left as counter grows.
    /// </summary>
    private float selectionValue = -15.1f;

    private Vector3 sideRotation = new Vector3(9.50f, 252, 28);

    public AudioSource swipeSound;

    public Animator[] shipAnimators;

    public GameObject notEnoughCoinsPopUp;

    public GameObject launchButton;

    public GameObject shipPriceTab;

    public Text shipPriceText;

    /// <summary>
    /// Each time the screen opens, the carousel jumps straight to the saved ship instead of
    /// animating to it.
    /// </summary>
    void OnEnable()
    {
        launchButton.SetActive(true);
        shipPriceTab.SetActive(false);

        targetCounter = Global.playerProfile.selectedShip;

        ChangeCurrentSelection();
    }

    void UpdateInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }

        if (Input.GetMouseButtonUp(0))
        {
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

            if (firstPressPos != secondPressPos)
            {
                currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                // Releases shorter than 20 pixels count as taps, and only mostly horizontal swipes
                // are taken. A drag of (60, 30) passes because 60 > 30.
                if (currentSwipe.magnitude >= 20.0f)
                {
                    currentSwipe.Normalize();

                    if (Mathf.Abs(currentSwipe.x) > Mathf.Abs(currentSwipe.y))
                    {
                        // Dragging right shows the previous ship, so counter falls. The bounds
                        // keep counter between 0 and grid.childCount - 1.
                        if (currentSwipe.x > 0)
                        {
                            if (counter > 0)
                            {
                                swipeSound.Play();

                                isSwipedLeft = false;
                                isSwipedRight = true;

                                counter--;

                                targetPosition = new Vector3(selectionValue * counter, 0, 0);
                            }
                        }
                        else
                        {
                            if (counter < grid.childCount - 1)
                            {
                                swipeSound.Play();

                                isSwipedLeft = true;
                                isSwipedRight = false;

                                counter++;

                                targetPosition = new Vector3(selectionValue * counter, 0, 0);
                            }
                        }
                    }
                }
            }
        }

    }

    void Update()
    {
        // While either popup is open, input is skipped, the grid stops moving and the dock flags
        // are cleared every frame.
        if (notEnoughCoinsPopUp.activeSelf == true || SpaceSelectionState.instance.isPopUpActive == true)
        {
            isSwipedLeft = false;
            isSwipedRight = false;

            dockAnimator.SetBool("isSwipedLeft", false);
            dockAnimator.SetBool("isSwipedRight", false);

            return;
            
        }

        UpdateInput();

		// isSwipedLeft is set only after counter++, so counter - 1 is the ship just left behind
		// and is at least 0. The same holds for counter + 1 in the right branch, because counter
		// was decremented.
		if (isSwipedLeft) 
        {
			// A Lerp factor of 10 * deltaTime closes about a sixth of the gap per frame at 60 fps
			// (10/60), so the grid eases in and stops once it is within 0.1.
			if (Vector3.Distance (grid.localPosition, targetPosition) > 0.1f) 
            {

                grid.localPosition = Vector3.Lerp (grid.localPosition, targetPosition, 10 * Time.deltaTime);

                dockAnimator.SetBool("isSwipedLeft", true);
                dockAnimator.SetBool("isSwipedRight", false);

                shipAnimators[counter - 1].SetBool("isLeftToRight", false);
                shipAnimators[counter - 1].SetBool("isRightToLeft", true);

                shipAnimators[counter].SetBool("isLeftToRight", true);
                shipAnimators[counter].SetBool("isRightToLeft", false);

                if(Global.playerProfile.shipsUnlocked[counter] == false)
                {
                    launchButton.SetActive(false);
                    shipPriceTab.SetActive(true);
                    shipPriceText.text = Global.playerProfile.shipUnlockPrices[counter].ToString();
                }
                else
                {
                    launchButton.SetActive(true);
                    shipPriceTab.SetActive(false);
                }
            } 
            else 
            {
                // On arrival the flag clears, so later frames do nothing until another swipe.
                isSwipedLeft = false;
                dockAnimator.SetBool("isSwipedLeft", false);

                shipAnimators[counter].SetBool("isLeftToRight", false);
                shipAnimators[counter - 1].SetBool("isRightToLeft", false);

                if (Global.playerProfile.shipsUnlocked[counter] == false)
                {
                    launchButton.SetActive(false);
                    shipPriceTab.SetActive(true);
                    shipPriceText.text = Global.playerProfile.shipUnlockPrices[counter].ToString();
                }
                else
                {
                    launchButton.SetActive(true);
                    shipPriceTab.SetActive(false);
                }

            }
        }
		else if (isSwipedRight) 
        {
			if (Vector3.Distance (grid.localPosition, targetPosition) > 0.1f) 
            {

                grid.localPosition = Vector3.Lerp(grid.localPosition, targetPosition, 10 * Time.deltaTime);

                dockAnimator.SetBool("isSwipedRight", true);
                dockAnimator.SetBool("isSwipedLeft", false);

                shipAnimators[counter].SetBool("isLeftToRight", true);
                shipAnimators[counter].SetBool("isRightToLeft", false);

                shipAnimators[counter+1].SetBool("isLeftToRight", false);
                shipAnimators[counter+1].SetBool("isRightToLeft", true);

                if (Global.playerProfile.shipsUnlocked[counter] == false)
                {
                    launchButton.SetActive(false);
                    shipPriceTab.SetActive(true);
                    shipPriceText.text = Global.playerProfile.shipUnlockPrices[counter].ToString();
                }
                else
                {
                    launchButton.SetActive(true);
                    shipPriceTab.SetActive(false);
                }
            } 
            else 
            {
                isSwipedRight = false;
                dockAnimator.SetBool("isSwipedRight", false);

                shipAnimators[counter].SetBool("isLeftToRight", false);
                shipAnimators[counter + 1].SetBool("isRightToLeft", false);

                if (Global.playerProfile.shipsUnlocked[counter] == false)
                {
                    launchButton.SetActive(false);
                    shipPriceTab.SetActive(true);
                    shipPriceText.text = Global.playerProfile.shipUnlockPrices[counter].ToString();
                }
                else
                {
                    launchButton.SetActive(true);
                    shipPriceTab.SetActive(false);
                }

            }
        }

    }

    /// <summary>
    /// The center animation starts at once; the profile is written only after the 0.5 second wait
    /// in PlaySelectionAnim.
    /// </summary>
    public void ShipSelected()
    {
        shipAnimators[counter].SetBool("isRightToCenter", true);

        StartCoroutine("PlaySelectionAnim");
    }

    IEnumerator PlaySelectionAnim()
    {
        yield return new WaitForSeconds(0.5f);

        isTouched = false;
        // The chosen index is stored, applied to ChildPlayer and saved before BackToGame switches
        // state.
        Global.playerProfile.selectedShip = counter;

        ChildPlayer.instance.ChangeCurrentShip(counter);

        Global.playerProfile.SaveProfile();

        SpaceSelectionState.instance.BackToGame();
    }

    private void ChangeCurrentSelection()
    {
        dockAnimator.SetBool("isSwipedLeft", false);
        dockAnimator.SetBool("isSwipedRight", false);

        // The grid is moved only when the saved ship differs from the one last shown; otherwise it
        // keeps its last position.
        if (counter != targetCounter)
        {
            counter = targetCounter;

            grid.localPosition = new Vector3(selectionValue * counter, 0, 0);
        }

        targetRotation = sideRotation;
        isSelectionScreenDone = false;

        shipAnimators[counter].SetBool("isLeftToRight", false);
        shipAnimators[counter].SetBool("isRightToLeft", false);
        shipAnimators[counter].SetBool("isRightToCenter", false);
        shipAnimators[counter].SetBool("isCenterToLeft", true);
    }

	/// <summary>
	/// Does nothing for a ship that is already unlocked. On success coins drop by the price; for
	/// example, 500 coins and a price of 300 leave 200. amountOfCoins holds the price spent before
	/// the event is sent.
	/// </summary>
	public void ShipUnlocked() {
		if (Global.playerProfile.shipsUnlocked [counter] == false) 
        {
			if(Global.playerProfile.totalCoins >= Global.playerProfile.shipUnlockPrices[counter])
            {
				Global.playerProfile.totalCoins -= Global.playerProfile.shipUnlockPrices [counter];

                launchButton.SetActive(true);
                shipPriceTab.SetActive(false);

				Global.playerProfile.amountOfCoins = Global.playerProfile.shipUnlockPrices [counter];
				FlurryClass.setFlurryEvent(10);
			
				Global.playerProfile.shipsUnlocked[counter] = true;
				Global.playerProfile.SaveProfile();

            }
            else
            {
                // Setting isPopUpActive here freezes swiping in Update until ClosePopUp or a back
                // press clears it.
                notEnoughCoinsPopUp.SetActive(true);
                SpaceSelectionState.instance.isPopUpActive = true;
            }
		}

	}

    /// <summary>
    /// Also clears isPopUpActive, so swiping works again.
    /// </summary>
    public void ClosePopUp()
    {
        notEnoughCoinsPopUp.SetActive(false);
        SpaceSelectionState.instance.isPopUpActive = false;
    }

}
