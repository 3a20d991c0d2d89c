using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// This script handles the pause menu
public class PauseGame : MonoBehaviour
{

	public GameObject Paused;

	public GameObject ster, tillt, Both;

	public Button P;

	public bool Pause;

	// Use this for initialization
	void Start () 
	{
        Time.timeScale = 1;

        // A SoundCheck of 0 means sound is on; any other value leaves the current volume as it is.
        if (PlayerPrefs.GetInt("SoundCheck")==0)
        {
            AudioListener.volume = 1; // sound is on, so set volume to full
        }
        
	}
	
    // Pause the game
	public void PGame()
	{
        AdsScript.RemoveTopLeftNativeAd(); // Clear the top left banner
        AdsScript.ShowAdOnLevelCompleteOrPause(); // show an ad on pause
        

        Debug.Log("paused");
		// A near-zero timeScale pauses play but still lets time-scaled coroutines creep forward.
		Time.timeScale = 0.0001f; // Stop the entire game

		Paused.SetActive (true);

       
		AudioListener.volume = 0;

        AdsScript.ShowBottomRightNativeAd(); // Show native ad (bottom right)

        AdsScript.ShowTopRightNativeAd(); // Show native ad (top right)
	
    }

	public void RGame()
	{
		

        AdsScript.RemoveBottomRightNativeAd(); // Remove native ad (bottom right)
        AdsScript.RemoveTopRightNativeAd(); // hide native ad (top right)

        AdsScript.ShowTopLeftBanner();

        Pause = false;

		Paused.SetActive (false);

		Debug.Log("Resumed");

        if (PlayerPrefs.GetInt("SoundCheck") == 0)
        {
            AudioListener.volume = 1;
        }

		Time.timeScale = 1;
	}

	public void Reload()
	{

        AdsScript.RemoveBottomRightNativeAd(); 
        AdsScript.RemoveTopRightNativeAd();

        SceneManager.LoadScene("Play");

    }

	public void Home()
	{


        AdsScript.RemoveBottomRightNativeAd();
        AdsScript.RemoveTopRightNativeAd();

        SceneManager.LoadScene ("Loading");

		// These static flags outlive scene loads and are read by other scenes.
		IsSplashShow = true;
    }

	public void Next()
	{

        AdsScript.RemoveBottomRightNativeAd();
        AdsScript.RemoveTopRightNativeAd();

        IsNextLevelButtonClick = true;

		SceneManager.LoadScene ("Main");
	}

	public void Steer()
	{
		RCC_Settings.Instance.useSteeringWheelForSteering = true;
		RCC_Settings.Instance.useAccelerometerForSteering = false;

		ster.SetActive (false);

		tillt.SetActive (true);
	}

	public void Tilt()
	{
		// The three steering modes cycle from steering wheel to tilt to both off, each button
		// revealing the next.
		RCC_Settings.Instance.useSteeringWheelForSteering = false;
		RCC_Settings.Instance.useAccelerometerForSteering = true;

		Both.SetActive (true);

		tillt.SetActive (false);

	}

	public void BothWay()
	{
		RCC_Settings.Instance.useSteeringWheelForSteering = false;
		RCC_Settings.Instance.useAccelerometerForSteering = false;

		Both.SetActive (false);
		ster.SetActive (true);
	}
    public static bool IsNextLevelButtonClick = false;
    public static bool IsSplashShow = false;



}
