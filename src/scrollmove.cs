/*
 * Scrolls a row of child items sideways one item per swipe and keeps a 1-based index of the
 * current item. Each Update first advances any slide in progress, then records the press and
 * release, then starts a new slide in the swipe's direction, and finally clamps index to
 * 1..ChildCount. The static swipedist lets other components tell a tap from a drag.
 */
using UnityEngine;
using UnityEngine.UI;

public class scrollmove : MonoBehaviour
{
    public bool transitScroll = true;
    public bool leftClick;
    public bool rightClick;

    public bool LeftSwipeOn;
    public bool RightSwipeOn;
    /// <summary>
    /// leftSlide raises this 1-based index and rightSlide lowers it.
    /// </summary>
    public int index = 1;
    public int Movebypixel = 1;
    public int ChildWidth = 450;

    /// <summary>
    /// startX is where the current slide began, offset is how far it has moved since, and endX is
    /// where it stops; Start sets endX to startX so nothing moves at first.
    /// </summary>
    public float startX;
    public float endX;
    float offset;
    int speed;

    /// <summary>
    /// Reset to 0 on every press and set only when the release lands elsewhere, so it stays 0 for a
    /// tap.
    /// </summary>
    public static float swipedist = 0f;
    private Vector2 FirstPressPos;
    private Vector2 SecondPressPos;

    private double SwipeTimeDown;
    private double SwipeTimeUp;
    private double TotalSwipeTime;
    private double SwipeSpeed;
    int ChildCount;
    public static scrollmove instance;
    void Start()
    {
        ChildCount = transform.childCount;
        endX = startX;
        offset = 0;
        if (instance == null)
        {
            instance = this;
        }

    }

    void Update()
    {

        if (rightClick)
        {
            if (startX + offset < endX)
            {
                // Rightward motion also stops once local x reaches 1: from x = 0.5 the row steps
                // to 1.5 and then halts, even if endX is further right.
                if (transform.localPosition.x < 1)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x + speed * Movebypixel, 0, 0);
                    offset += speed * Movebypixel;
                    transitScroll = false;
                }
                else
                {

                    speed = 1;
                    transitScroll = true;
                    rightClick = false;
                }
            }
            else
            {

                speed = 1;
                transitScroll = true;
                rightClick = false;
            }

        }
        if (leftClick)
        {
            if (startX + offset > endX)
            {
                transform.localPosition = new Vector3(transform.localPosition.x - speed * Movebypixel, 0, 0);
                offset -= speed * Movebypixel;
                transitScroll = false;
            }
            else
            {
                speed = 1;
                transitScroll = true;
                leftClick = false;
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            // Save pressed touch 2d point
            swipedist = 0;
            SwipeTimeDown = Time.time;
            FirstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }

        //Mouse button first released 
        if (Input.GetMouseButtonUp(0))
        {
            SwipeTimeUp = Time.time;
            // Save ended touch 2d point 
            SecondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            TotalSwipeTime = SwipeTimeUp - SwipeTimeDown;
            if (FirstPressPos != SecondPressPos)
            {
                swipedist = Vector2.Distance(FirstPressPos, SecondPressPos);
                // Measured in pixels per second; 300 pixels in 0.15 seconds gives 2000.
                SwipeSpeed = swipedist / TotalSwipeTime;
                if (SecondPressPos.x < FirstPressPos.x)
                {
                    LeftSwipeOn = true;
                }
                if (SecondPressPos.x > FirstPressPos.x)
                {
                    RightSwipeOn = true;
                }
            }
        }
        // Every band starts the same one-item slide. A speed of exactly 2000, 4000 or 5000 matches
        // no band and leaves the swipe flag set for a later frame; SwipeSpeed keeps its value
        // between swipes, and clearing the flags makes each swipe act once.
        if (SwipeSpeed > 0 && SwipeSpeed < 2000)
        {
            //swipe  left  
            if (LeftSwipeOn)
            {
                speed = 1;
                LeftSwipeOn = false;
                leftSlide();
            }
            //swipe right
            if (RightSwipeOn)
            {
                speed = 1;
                RightSwipeOn = false;

                rightSlide();
            }
        }
        if (SwipeSpeed > 2000 && SwipeSpeed < 4000)
        {
            //swipe  left  
            if (LeftSwipeOn)
            {
                speed = 1;
                LeftSwipeOn = false;
                leftSlide();
            }
            //swipe right
            if (RightSwipeOn)
            {
                speed = 1;
                RightSwipeOn = false;

                rightSlide();
            }
        }
        if (SwipeSpeed > 4000 && SwipeSpeed < 5000)
        {
            //swipe  left  
            if (LeftSwipeOn)
            {
                speed = 1;
                LeftSwipeOn = false;
                leftSlide();
            }
            //swipe right
            if (RightSwipeOn)
            {
                speed = 1;
                RightSwipeOn = false;

                rightSlide();
            }
        }
        if (SwipeSpeed > 5000)
        {
            //swipe  left  
            if (LeftSwipeOn)
            {
                speed = 1;
                LeftSwipeOn = false;
                leftSlide();
            }
            //swipe right
            if (RightSwipeOn)
            {
                speed = 1;
                RightSwipeOn = false;

                rightSlide();
            }
        }

    

    // Clamping keeps index within 1..ChildCount even when it is set from outside, as
    // SelectionCraft.ScrollReset does.
    if (index > ChildCount)
        {
            index = ChildCount;
        }
        else if (index < 1)
        {
            index = 1;
        }
    }



public void leftSlide()
{
        if (index >= 1 & index < ChildCount)
        {
            // The click flag is set even mid-slide, but the target moves only once the previous
            // slide has finished, so a swipe during motion does not skip an item.
            leftClick = true;
            if (transitScroll)
            {
                startX += offset;
                offset = 0;
                // From x = 0 with ChildWidth 450, endX becomes -450 and index goes from 1 to 2; at
                // 1 unit per frame the slide takes 450 frames.
                endX = transform.localPosition.x - speed * ChildWidth;
                index += speed;
            }
        }
}
public void rightSlide()
{

        // Index 1 is the first item, so a right slide from there does nothing.
        if (index > 1)
        {
            rightClick = true;
            if (transitScroll)
            {
                startX += offset;
                offset = 0;
                endX = transform.localPosition.x + speed * ChildWidth;


                index -= speed;
            }
        }
}
}
