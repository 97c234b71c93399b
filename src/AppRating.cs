/*
 * Rate opens a fixed web URL through Application.OpenURL.
 */
using UnityEngine;

public class AppRating : MonoBehaviour{

    public void Rate()
    {
        Application.OpenURL("https://itunes.apple.com/us/app/aero-drive/idAPP_ID_PLACEHOLDER?ls=1&mt=8");
    }
}
