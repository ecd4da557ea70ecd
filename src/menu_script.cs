/*
 * Drives the car selection menu. Each button handler switches which panels and buttons are active
 * to show one screen: the main screen, car browsing, or settings. On the browsing screen, left_c
 * and right_c step through car[0..3] and call unlocked, which compares the index with unlocks, a
 * count worked out from the saved "dist" value. The player's choices are written to PlayerPrefs:
 * car, track, the "controls" slider value and sound. A track button then loads scene game2. car[3]
 * also serves as the spinning showcase model on the main and settings screens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class menu_script : MonoBehaviour
{
    public int cur_car;  //for current car displayed
    public GameObject locked, play, left, right, cam, setting, more, exit, rate, main_menu, select_track, slider1, mute, unmute, tracks;
    public int unlocks;
    public GameObject[] car;
    float dis;
    public int cont;
    /// <summary>
    /// This is the showcase car's starting spot, captured in Start and put back by Main_menu.
    /// </summary>
    Vector3 showcase_position;
    public Slider slider;
    /// <summary>
    /// Set by unlocked: 1 when cur_car is unlocked, 0 when it is locked. select_car saves the car
    /// and opens the track list only when this is 1.
    /// </summary>
    int can_select = 1;   //to choose a car

	void Start()
    {
        cur_car = 0;
        //before play car section activations
        car[3].SetActive(true);
        // A rotation speed of 0 keeps the showcase car still on the main screen. Play sets it back
        // to 20 before hiding the car.
        car[3].GetComponent<rotate>().x = 0;
        locked.SetActive(false);
        tracks.SetActive(false);
        showcase_position = car[3].transform.position;
        play.SetActive(true);
        slider1.SetActive(false);
        left.SetActive(false);
        right.SetActive(false);
        setting.SetActive(true);
        more.SetActive(true);
        exit.SetActive(true);
        rate.SetActive(true);
        main_menu.SetActive(false);
        select_track.SetActive(false);

        //calculates the total number of unlocked cars
        unlocks = 1 + (int)(PlayerPrefs.GetFloat("dist", 0) / 25);
    }
	
	void Update ()
    {
	}

    public void controls()
    {
        // Stores the slider position under "controls" each time this handler runs.
        PlayerPrefs.SetFloat("controls", slider.value);
    }
    public void select_car()
    {
        // This needs an object tagged "add" that has an AdManager. The banner shows on every
        // press, even when the car is locked.
        GameObject.FindGameObjectWithTag("add").GetComponent<AdManager>().show_banner();
        if (can_select == 1)
        {
            PlayerPrefs.SetInt("car", cur_car); //saves the current car in the memory

            tracks.SetActive(true);
        }
    }   

    public void Play()                                
    {
        GameObject.FindGameObjectWithTag("add").GetComponent<AdManager>().show_video();
        tracks.SetActive(false);
        car[3].GetComponent<rotate>().x = 20;
        car[3].SetActive(false);
        car[0].SetActive(true);
        // Browsing always restarts at car 0. It is made active just above, and unlocked then sets
        // the lock overlay for it.
        cur_car = 0;
        unlocked();
        locked.SetActive(false);
        play.SetActive(false);
        left.SetActive(true);
        right.SetActive(true);
        slider1.SetActive(false);
        setting.SetActive(false);
        more.SetActive(false);
        exit.SetActive(false);
        rate.SetActive(false);
        main_menu.SetActive(true);
        select_track.SetActive(true);

    }

    public void unlocked()              //for unlocking the next car
    {
        // Car indexes below unlocks are open. With unlocks 3, cur_car 3 shows the lock and blocks
        // selection.
        if (unlocks > cur_car)
        {
            can_select = 1;
            locked.SetActive(false);
        }
        else
        {
            can_select = 0;
            locked.SetActive(true);
        }
    }

    public void left_c()            // moving cars as the left arrow is pressed
    {
         
            // The index stops at 0. The loop then activates only car[cur_car] among the four
            // models.
            if (cur_car > 0)
            {
                cur_car -= 1; 
            }
            for ( int ii = 0; ii < 4; ii++)
            {
                if (ii == cur_car)
                {
                    car[ii].SetActive(true);
                }
                else
                {
                    car[ii].SetActive(false);
                }
            }
        unlocked();
    }
    public void right_c()           // moving cars as the right arrow is pressed
    {
        // The index stops at 3, the last of the four models the loop toggles.
        if (cur_car < 3)
        {
            cur_car += 1; 
        }
        for (int ii = 0; ii < 4; ii++)
        {
            if (ii == cur_car)
            {
                car[ii].SetActive(true);
            }
            else
            {
                car[ii].SetActive(false);
            }
        }
        unlocked();
    }
    public void rate_c()
    {
    }
    public void mute_c()
    {
        unmute.SetActive(false);
        mute.SetActive(true);
        // Stores 0 for muted and 1 for sound on, and swaps which of the two buttons is visible.
        PlayerPrefs.SetInt("sound", 0);
    }

    public void unmute_c()
    {
        mute.SetActive(false);
        unmute.SetActive(true);
        PlayerPrefs.SetInt("sound", 1);
    }

    public void settings_c()
    {
        tracks.SetActive(false);
        // Settings shows the showcase car and the control slider, and hides the browsing cars.
        car[3].SetActive(true);
        car[1].SetActive(false);
        car[0].SetActive(false);
        car[2].SetActive(false); 
        slider1.SetActive(true);
        locked.SetActive(false);
        play.SetActive(false);
        left.SetActive(false);
        right.SetActive(false);
        setting.SetActive(false);
        more.SetActive(false);
        exit.SetActive(false);
        rate.SetActive(false);
        main_menu.SetActive(true);
        select_track.SetActive(false);
    }

    public void more_c()
    {
    }
    public void Main_menu()
    {
        tracks.SetActive(false);
        car[3].SetActive(true);
        car[1].SetActive(false);
        car[0].SetActive(false);
        car[2].SetActive(false);
        // Returns to the same state as Start, and also stops the spin and moves the showcase car
        // back to its saved position.
        car[3].GetComponent<rotate>().x = 0;
        car[3].transform.position = showcase_position;
        locked.SetActive(false);
        play.SetActive(true);
        left.SetActive(false);
        slider1.SetActive(false);
        right.SetActive(false);
        setting.SetActive(true);
        more.SetActive(true);
        exit.SetActive(true);
        rate.SetActive(true);
        main_menu.SetActive(false);
        select_track.SetActive(false);
    }
    public void exit_c()
    {
        Application.Quit();
    }
    public void track1()
    {
        // Saves the chosen track number (1, 2 or 3 across these handlers) before the game scene
        // loads.
        PlayerPrefs.SetInt("track", 1);
        Application.LoadLevel("game2");
    } 
    public void track2()
    {
        PlayerPrefs.SetInt("track", 2);
        Application.LoadLevel("game2");
    } 
    public void track3()
    {
        PlayerPrefs.SetInt("track", 3);
        Application.LoadLevel("game2");
    } 
}
