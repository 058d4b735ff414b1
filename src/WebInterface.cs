/*
 * Exposes one public method that opens a given URL via Application.OpenURL.
 */
using UnityEngine;

public class WebInterface : MonoBehaviour {

    public void OpenWebsite(string url)
    {
        Application.OpenURL(url);
    }
}
