using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// This is the loading screen
public class Loading : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
        // The previous scene may have left timeScale near 0, which would make the 2-second wait
        // last hours.
        Time.timeScale = 1;
        StartCoroutine (LoadMenu());
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	IEnumerator LoadMenu ()
	{
		yield return new WaitForSeconds (2);

        // The next scene is loaded by name, so it must be present in the build settings.
        SceneManager.LoadScene ("menu");

    }
    
}
