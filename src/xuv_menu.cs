using UnityEngine;
using UnityEngine.UI;


public class xuv_menu : MonoBehaviour
{
    public GameObject text;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Play_xuv()
    {
        text.SetActive(true);

        // Scene name must be listed in the build settings.
        Application.LoadLevel("xuv");
    }


}
