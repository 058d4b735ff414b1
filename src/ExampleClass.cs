/*
 * Pressing space starts a coroutine that loads the scene named level02 asynchronously and logs
 * when it finishes.
 */
using UnityEngine;
using System.Collections;

public class ExampleClass : MonoBehaviour
{
    IEnumerator Load()
    {
        AsyncOperation async = Application.LoadLevelAsync("level02");
        // Logged once before yielding, so it shows only the starting progress.
        Debug.Log(async.progress.ToString());
        yield return async;
        Debug.Log("Loading complete");
    }

    void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            Debug.Log("space");
            StartCoroutine(Load());
        }
    }
}
