/*
 * Runs the ship selection screen: a tap on a ship turns it to face front while the selection
 * camera widens, and after a pause play resumes with the main camera. LateUpdate drives everything
 * in a fixed order each frame: the back-turn, tap handling, the front-turn, then the zoom. The
 * front-turn and the zoom share rotateobj and zoomOut, and the hand-off to gameplay waits for
 * both. Scroll state is copied from scrollmove and written back to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectionCraft : MonoBehaviour
{
    public bool zoomOut = false;
    private RaycastHit hit;
    public bool shipMoveBack = true;
    public bool rotateobj = false;
    private float RotateStartTime = 0;
    public GameObject ScrollView, MainCamera, selectionCamera;
    public GameObject selectedSpaceCraft;
    public GameObject player;
    public static SelectionCraft instance;
    public float scrollDist;
    public float scrollStart;
    public float scrollEnd;
    public int scrollIndex;
    Quaternion rot = new Quaternion();
    Quaternion moveBack = new Quaternion();
    string SpaceCraftselectedName = "SpaceCraft1";

    public GameObject Gameplayer;
    public GameObject mainCamera;
    public GameObject scrollCamera;

    public bool ontouch = false;

    Quaternion moveBackQ = new Quaternion();
    Quaternion moveFrontQ = new Quaternion();

    private float CurrTime;
    float TimeDelay = 1f;

    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }


    void LateUpdate()
    {

        if (shipMoveBack)
        {
            MoveBack();
        }
        spaceCraftSelection();
        if (rotateobj)
        {
            if (zoomOut)
            {
                MoveFront();
            }

        }
        if (zoomOut)
        {
            // Field of view grows by 1 per frame until it reaches 70, restamping CurrTime on each
            // step; from 60 that takes 10 frames, and the delay counts from the last step.
            if (selectionCamera.GetComponent<Camera>().fieldOfView < 70)
            {
                selectionCamera.GetComponent<Camera>().fieldOfView += 1;
                CurrTime = Time.time;
            }
            else
            {
                // The game only starts after the front turn has finished and TimeDelay has passed.
                if (!rotateobj)
                {
                    if (CurrTime + TimeDelay < Time.time)
                    {
                        HideScrollView();
                        zoomOut = false;
                    }
                }

            }
        }

    }

    public void spaceCraftSelection()
    {

        if (Input.GetMouseButtonDown(0))
        {
            ontouch = true;
        }
        if (Input.GetMouseButtonUp(0))
        {

            // A release counts only after a press seen by this component.
            if (!ontouch)
            {
                return;
            }

            ontouch = false;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The cast starts at the touch ray's origin but runs along world +z for up to 1000
            // units rather than along the ray's direction.
            if (Physics.Raycast(ray.origin, Vector3.forward, out hit, 1000))
            {

                Debug.DrawRay(ray.origin, Vector3.forward);
                if (hit.collider != null)
                {
                    selectedSpaceCraft = hit.collider.gameObject;
                    SpaceCraftselectedName = selectedSpaceCraft.name;
                    // scrollmove.Update runs before this LateUpdate in the same frame, so
                    // swipedist already holds this release's drag length; it is 0 for a tap, and
                    // anything over 0.05 counts as a scroll rather than a pick.
                    if (scrollmove.swipedist <= 0.05f)
                    {
                        rotateobj = true;
                        zoomOut = true;
                        RotateStartTime = Time.deltaTime;
                    }
                }
            }
        }
    }

          /// <summary>
          /// Switches from the selection camera to gameplay and starts the run through the ship
          /// selection state.
          /// </summary>
          public void HideScrollView()
    {
        // Setting shipMoveBack makes the next LateUpdate turn the named ship back toward its rest
        // yaw.
        shipMoveBack = true;
        player.SetActive(true);
        MainCamera.SetActive(true);
        selectionCamera.SetActive(false);
        SpaceSelectionState.instance.BackToGame();
    }

    public void SpaceCraftBackmove()
    {
        Transform obj = transform.FindChild(SpaceCraftselectedName);
        Vector3 backQuaternion = new Vector3(0, 90, 0);
        // Eases the model's yaw toward 90 by 20% of the gap per call, so 50 becomes 58; the snap
        // branches also save scrollmove's index and bounds for ScrollReset.
        if (obj.GetChild(0).localEulerAngles.y >= 0)
        {
            if (obj.GetChild(0).localEulerAngles.y <= 90)
            {
                obj.GetChild(0).localEulerAngles = Vector3.Lerp(obj.GetChild(0).localEulerAngles, backQuaternion, 0.2f);
            }
            else
            { 
               obj.GetChild(0).localEulerAngles=new Vector3(0, 90, 0);
                shipMoveBack = false;
            scrollIndex = scrollmove.instance.index;
            scrollStart = scrollmove.instance.startX;
            scrollEnd = scrollmove.instance.endX;
            }
        }
        else
        {
            obj.GetChild(0).localEulerAngles = new Vector3(0, 90, 0);
            shipMoveBack = false;
            scrollIndex = scrollmove.instance.index;
            scrollStart = scrollmove.instance.startX;
            scrollEnd = scrollmove.instance.endX;
        }

    }
    public void ScrollReset()
    {
        scrollmove.instance.index = scrollIndex;
        scrollmove.instance.startX = scrollStart;
        scrollmove.instance.endX = scrollEnd;
    }
                
    public void SpaceCraftFrontMove()
    {

        Vector3 rotBefore = new Vector3(0, -90, 0);
        // Uses hit from the last successful selection raycast; lerping yaw toward -90 drops it
        // fast, so 300 becomes 261 in one step and the next call switches cameras.
        if (hit.collider.transform.localEulerAngles.y > 270)
        {
            hit.collider.transform.localEulerAngles = Vector3.Lerp(hit.collider.transform.localEulerAngles, rotBefore, 0.1f);
        }
        else
        {
            Invoke("HideScrollView", 0.5f);
            MainCamera.SetActive(true);
            selectionCamera.SetActive(false);
        }
    }
    public void SpaceCraftFrontMove1()
    {
        rot.eulerAngles = new Vector3(30, 0, 0);
        // Slerps 10% of the way toward a 30-degree pitch per call until yaw reads below 1, then
        // snaps, hides the scroll view after half a second and ends the front-turn.
        if (selectedSpaceCraft.transform.GetChild(0).localRotation.eulerAngles.y >= 1)
        {
            selectedSpaceCraft.transform.GetChild(0).localRotation = Quaternion.Slerp(selectedSpaceCraft.transform.GetChild(0).localRotation, rot, 0.1f);
        }
        else
        {
            selectedSpaceCraft.transform.GetChild(0).localEulerAngles = new Vector3(30, 0, 0);
            Invoke("HideScrollView", 0.5f);
            rotateobj = false;
        }
    }
    public void SpaceCraftFrontMove2()
    {
        Transform obj = transform.FindChild(SpaceCraftselectedName);
        obj.localEulerAngles = new Vector3(0, -90, 0);
        shipMoveBack = true;
        MainCamera.SetActive(true);
        selectionCamera.SetActive(false);
    }

    public void MoveBack()
    {
        Transform obj = transform.FindChild(SpaceCraftselectedName);
        moveBackQ.eulerAngles = new Vector3(0, 250, 0);
              // Turns at up to 200 degrees per second toward yaw 250, and the check follows the
              // step: at 60 frames per second a ship at yaw 0 first steps to about 357 and turns
              // down from there, while one at 90 reads at or below 252 at once and snaps straight
              // to 250.
              obj.GetChild(0).localRotation = Quaternion.RotateTowards(obj.GetChild(0).localRotation, moveBackQ, Time.deltaTime * 200);
            if (obj.GetChild(0).localEulerAngles.y <= 252)
            {
                obj.GetChild(0).localEulerAngles = new Vector3(0, 250, 0);
                shipMoveBack = false;
            }
    }
    public void MoveFront()
    {
        moveFrontQ.eulerAngles = new Vector3(30, 0, 0);
        // Turns at up to 210 degrees per second; clearing rotateobj at the end lets the zoom
        // branch in LateUpdate start its hand-off delay.
        if (selectedSpaceCraft.transform.GetChild(0).localRotation.eulerAngles.y >= 1)
        {
            selectedSpaceCraft.transform.GetChild(0).localRotation = Quaternion.RotateTowards(selectedSpaceCraft.transform.GetChild(0).localRotation, moveFrontQ, Time.deltaTime * 210);
        }
        else
        {
            selectedSpaceCraft.transform.GetChild(0).localEulerAngles = new Vector3(30, 0, 0);
            rotateobj = false;
        }
    }
}
