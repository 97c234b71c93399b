using UnityEngine;

public class FadeOut : MonoBehaviour
{

    // Use this for initialization

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Moves the image colour a fraction toward black each frame, so it approaches black but
        // never reaches it exactly.
        GetComponent<UnityEngine.UI.Image>().color = Color.Lerp(GetComponent<UnityEngine.UI.Image>().color, Color.black, 1.5f * Time.deltaTime);
        // Uses the red channel only as the "dark enough" test for the scene change.
        if (GetComponent<UnityEngine.UI.Image>().color.r <= 0.1f)
        {
            Application.LoadLevel("spaceRun");
        }
    }
}
