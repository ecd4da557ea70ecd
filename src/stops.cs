using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shows one stop marker at a time. count must be at least 1 when change_stop runs, because
/// stop[count - 1] is hidden.
/// </summary>
public class stops : MonoBehaviour {

    public GameObject[] stop;
    public int count;
    public GameObject text;
    public Text t;
    void Start () {
        for( int i = 0; i < stop.Length; i++)
        {
            stop[i].SetActive(false);
        }
        // Needs at least one stop; only stop[count] starts visible (per_stop sets count).
        stop[count].SetActive(true);
	}

    public void change_stop()
    {
        if (count < stop.Length)
        {
            StartCoroutine("texting");
            stop[count - 1].SetActive(false);
            stop[count].SetActive(true);
        }
        else
        {
            t.text = "game cleared";
            text.SetActive(true);
            stop[count - 1].SetActive(false);
        }
    }

    IEnumerator texting()
    {
        // The message and the saved "levels" use the count at the moment the coroutine starts;
        // "levels" is only raised, so replaying an earlier level keeps the progress.
        t.text = "level " + count + " Cleared";
        if (count > PlayerPrefs.GetInt("levels", 0))
            PlayerPrefs.SetInt("levels", count);
        text.SetActive(true);
        yield return new WaitForSeconds(3);
        text.SetActive(false);
    }
}
