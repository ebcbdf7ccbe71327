using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingScript : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        StartCoroutine ("LoadingScene");
        AdsManager.Instance.ShownativeaddLargeTopLeft ();
        AdsManager.Instance.ShownativeaddLargeTopRight ();
    }

    // Update is called once per frame
    void Update ()
    {
    
    }

    IEnumerator LoadingScene ()
    {
        // The loading screen always shows for a fixed 15 seconds before scene 1 loads, whatever
        // the real load time.
        yield return new WaitForSeconds (15);
        SceneManager.LoadScene (1);
    }

}
