using EasyRoads3Dv3;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// This script handles everything inside the actual gameplay. It is also used to set up every level.
public class GamePlay : MonoBehaviour
    {

        public GameObject PlayPanel;

        public GameObject LevelCompletePanel;

        public GameObject GameOverPanel;

        public GameObject NextBtn;

        public GameObject InstructionPanel;

        public GameObject RainParticles, SnowParticles, StromPartical, WinPartical, Camera, Dust;

        public Text TimerText, CheckText, InsText;

        public GameObject[] Mission;

        public GameObject[] Level;


        private int LevelTime;

        public int[] SetLevelTime;

        private int LevelCheck;

        public Transform[] PlayerStartingPoint;

        public GameObject[] Car;


        public GameObject water;


        private int Checkpoint;

        public GameObject[] CheckPoint;

        private int nextPoint;

        private int j;

        private int PickdPoints;

        private int TotalCheckPoints;

        private int TotalChilds;

        private Transform CPs;

        private Transform Child;

        private int counter;

        private int count;

        private Transform target;

        public GameObject Arrow;


        public GameObject ster, tillt;



        public AudioSource WindAndSnowSfx, RainStormSfx, DesertSfx;

        public Material RainyskyBox, ShinyskyBox;

        public Light Directlght;
    //end of variables


        void Awake()
        {
            // If the player has not yet played the game, set up mission indicator to do first mission
            if (PlayerPrefs.GetInt("Level") == 0 && PlayerPrefs.GetInt("MissionCheck") == 0)
            {
                PlayerPrefs.SetInt("MissionCheck", 1);
            }
        }

    // Use this for initialization
    void Start()
        {
            // Start game normally
            Time.timeScale = 1;
        
            // Time may still be near-frozen from a previous complete, fail or pause, since those
            // set timeScale to 0.0001 instead of 0.
            AdsScript.ShowTopLeftBanner(); // Show banner

            LevelCheck = PlayerPrefs.GetInt("Level"); // Get the level number

            // loop through level objects and set all but required level to false
            for (int a = 0; a < Level.Length; a++)
            {
                Level[a].SetActive(false);
            }

            // Level indexes both PlayerStartingPoint and Level, so both arrays need at least Level
            // + 1 entries or this throws.
            transform.position = PlayerStartingPoint[LevelCheck].position;

            transform.rotation = PlayerStartingPoint[LevelCheck].rotation;

            Level[LevelCheck].SetActive(true); // Set up level objects

            // SetLevelTime is seconds; for example 90 gives a 90-second countdown in TimerCo.
            LevelTime = SetLevelTime[LevelCheck]; // Get required time for the level

            // Each level must contain an object named exactly "P1", or Find returns null and
            // reading transform throws.
            target = GameObject.Find("P1").transform; // Set up target for the arrow guide (first checkpoint)

            GetAllCheckpoints(); // Track all checkpoints

            // Check to see what the level is and set skybox, weather effects
            if (LevelCheck == 0 || LevelCheck == 2 || LevelCheck == 3 || LevelCheck == 6 || LevelCheck == 8 || LevelCheck == 9 || LevelCheck == 10)
            {
                if (LevelCheck == 9 || LevelCheck == 8)
                {
                    water.SetActive(false); // no water
                }

                RenderSettings.skybox = ShinyskyBox; // Set to shiny sky box

                Directlght.intensity = 1; // Turn on sunlight

                WindAndSnowSfx.Play(); // Play wind sound

                // This destroys only the AudioSource component, while the snow branch destroys the
                // whole GameObject.
                Destroy(RainStormSfx); // Kill rain sounds
            }
            else if (LevelCheck == 1 || LevelCheck == 4 || LevelCheck == 5 || LevelCheck == 7)
            {
                if (LevelCheck == 5)
                {
                    water.SetActive(false); //no water
                }

                RenderSettings.skybox = RainyskyBox; // Set to rainy sky box

                // ambientIntensity is left untouched in the other branches, so only rainy levels
                // are dimmed.
                RenderSettings.ambientIntensity = 0.8f; // tone down the lighting
            
                Directlght.intensity = 0.3f; // Turn down sunlight

                RainParticles.SetActive(true); // Turn on rain particles

                RainStormSfx.Play(); // Play rain sounds

                Destroy(WindAndSnowSfx.gameObject); // Kill snow sounds
            }
            else if (LevelCheck == 11 || LevelCheck == 12 || LevelCheck == 13 || LevelCheck == 14)
            {
                RenderSettings.skybox = ShinyskyBox; // Set to shiny skybox

                Directlght.intensity = 0.1f; // Turn down sunlight

                SnowParticles.SetActive(true); // Turn on snow particles

                WindAndSnowSfx.Play(); // Play wind sounds

                Destroy(RainParticles); // Kill rain particles

                Destroy(RainStormSfx.gameObject); // Kill rain sounds

            }
            else if (LevelCheck == 15 || LevelCheck == 16 || LevelCheck == 17 || LevelCheck == 18 || LevelCheck == 19)
            {
                RenderSettings.skybox = ShinyskyBox; // Set to shiny sky box

                Directlght.intensity = 1; // Turn on sunlight

                Dust.SetActive(true); // Turn on dust particles

                water.SetActive(false); // no water

                DesertSfx.Play(); // Play desert sounds
            }

            // counter starts at 0 and count is the child count of "CheckPoints", so a level with 4
            // checkpoints shows "0 / 4".
            CheckText.text = counter + " / " + count; // Set checkpoint text

            StartCoroutine("TimerCo"); // Start timer
        

        }
    // end of start

        void Update()
        {
            // Make the arrow on the screen always point towards the next checkpoint. If there is no next checkpoint, it will point at the finish platform.
            Arrow.transform.LookAt(target);  
        }

        /// <summary>
        /// The CheckPoint array is rebuilt here from the children of "CheckPoints" in hierarchy
        /// order, and that order is the order the player must collect them.
        /// </summary>
        private void GetAllCheckpoints()
        {
            CPs = GameObject.Find("CheckPoints").transform;

            TotalCheckPoints = CPs.childCount;

            count = TotalCheckPoints;

            Debug.Log("chechpointCount " + TotalCheckPoints);

            CheckPoint = new GameObject[TotalCheckPoints];

            for (int a = 0; a < TotalCheckPoints; a++)
            {
                CheckPoint[a] = CPs.GetChild(a).gameObject;

            }

        }



        void OnTriggerEnter(Collider Other)
        {
            // if player enters a checkpoint, add number of collected checkpoints and go to next one (set it active)
            if (Other.gameObject.CompareTag("CheckPoints"))
            {
                // Touching any object tagged CheckPoints advances nextPoint by one, whichever child
                // it was.
                if (nextPoint < CheckPoint.Length)
                {

                    Destroy(Other.gameObject);

                    counter = counter + 1;

                    CheckText.text = counter + " / " + count;

                    // The entered object and CheckPoint[nextPoint] are usually the same object; destroying
                    // both covers the case where they are not.
                    Destroy(CheckPoint[nextPoint]);

                    nextPoint++;

                    // After the last checkpoint, target keeps pointing at the destroyed one. The
                    // arrow only moves to the finish if the finish is what P1 or a checkpoint
                    // leads to.
                    if (nextPoint < TotalCheckPoints)
                    {
                    
                        target = CheckPoint[nextPoint].transform;
                    
                        CheckPoint[nextPoint].SetActive(true);
                    }

                    else
                    {
                        Debug.Log("AllCollected");

                    }

                }
            }

            // If player enters the finish platform, complete the level and unlock next level (if it hasn't been unlocked yet)
            else if (Other.gameObject.CompareTag("EndPoint"))
            {
                // The finish counts as one extra step, so with 4 checkpoints the text can read "5
                // / 4".
                counter = counter + 1;

                CheckText.text = counter + " / " + count;

                Destroy(Other.gameObject);

                // MissionCheck is one above Level when this level is the newest one unlocked;
                // bumping it to Level + 2 unlocks the next one.
                if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level") + 1)
                {
                    PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 2);
                }

                StartCoroutine("Complete");
            }
            // if player enters the water, fail the level
            else if (Other.gameObject.CompareTag("Water"))
            {
                // Failed is started on every contact with water, so several contacts start several
                // Failed coroutines.
                StartCoroutine("Failed");

            }

            // if player enters the snow, set snowy skybox, snow particles, and wind sound
            else if (Other.gameObject.CompareTag("snow"))
            {

                RenderSettings.skybox = ShinyskyBox;

                Directlght.intensity = 0.1f;

                SnowParticles.SetActive(true);

                WindAndSnowSfx.Play();
            }

        }


        IEnumerator TimerCo() // Timer
        {
            while (LevelTime > 0)
            {
                yield return new WaitForSeconds(1);

                // The postfix decrement shows the value before decrementing, so a 60-second level
                // shows 60 first and the loop exits after showing 1.
                TimerText.text = (LevelTime--).ToString("0");
           
            }


            // This is reached only when the timer expires. Failed, reached through water, does not
            // stop the timer.
            OnGameOver(); // if timer hits 0, level is failed!

            yield break;

        }

        IEnumerator Complete() // Level complete
        {
            AdsScript.RemoveTopLeftNativeAd(); // Remove native ad from the top left corner

            transform.GetComponent<Rigidbody>().isKinematic = true; // freeze the car

            transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

            Arrow.SetActive(false); // turn off arrow

            WinPartical.SetActive(true); // turn on win particles

            Camera.SetActive(true); // turn on outside camera

            PlayPanel.SetActive(false); // turn off play UI

            // The string form of StopCoroutine only works because TimerCo was started by name.
            StopCoroutine("TimerCo"); // stop timer (so levels cant fail after completeion)

            yield return new WaitForSeconds(8);

            // if the player has cleared all levels, hide next level button
            if (PlayerPrefs.GetInt("Level") == 30)
            {

                NextBtn.SetActive(false);
            }

            // if the player has just completed a new level, let the mission indicator know to increment mission count
            else if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level") + 1);

                Debug.Log(PlayerPrefs.GetInt("MissionCheck") + " is the next mission ");

                // This extra 18-second wait happens only on the level-up path, in addition to the
                // 8 seconds above.
                yield return new WaitForSeconds(18);
            }

            LevelCompletePanel.SetActive(true); // show level complete panel

            AdsScript.ShowAdOnLevelCompleteOrPause(); // show ad on level complete

            AdsScript.ShowBottomRightNativeAd(); // show ad, bottom right corner

            AdsScript.ShowTopRightNativeAd(); // show ad, top right corner

            // A tiny timeScale, not 0, is used here, so WaitForSeconds and physics still advance
            // very slowly.
            Time.timeScale = 0.0001F; // Pasuse game

            yield break;
        }

        IEnumerator Failed() // Level failed
        {
            // Volume is muted at once and again after the panel appears, so any sound started in
            // between is silenced too.
            AudioListener.volume = 0; // mute sounds

            AdsScript.RemoveTopLeftNativeAd(); // remove ad in top left corner

            PlayPanel.SetActive(false); // turn off play UI

            // The short wait lets the car sink into the water before it is frozen.
            yield return new WaitForSeconds(0.1f);

            transform.GetComponent<Rigidbody>().isKinematic = true; // freeze car
            transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        
            yield return new WaitForSeconds(3);

            GameOverPanel.SetActive(true); // turn on failed panel

            AdsScript.ShowAdOnLevelFail(); // show ad on level fail

            AdsScript.ShowBottomRightNativeAd(); // show ad, bottom right corner

            AdsScript.ShowTopRightNativeAd(); // show ad, top right corner

            AudioListener.volume = 0f;

            Time.timeScale = 0.0001f; // pause game



            yield break;

        }

        /// <summary>
        /// Stopping the timer before Complete keeps it from expiring during the 8-second
        /// celebration.
        /// </summary>
        public void OnLevelComplete()
        {
            StopCoroutine("TimerCo");

            StartCoroutine("Complete");
        }

        // very similar to the failed coroutine.
        public void OnGameOver()
        {
            AdsScript.RemoveTopLeftNativeAd();

            PlayPanel.SetActive(false);

            GameOverPanel.SetActive(true);

            AdsScript.ShowAdOnLevelFail();

            AdsScript.ShowBottomRightNativeAd();

            AdsScript.ShowTopRightNativeAd();

            Time.timeScale = 0.0001f;
        }

        // Change to steering wheel control
        public void Steer()
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = true;

            RCC_Settings.Instance.useAccelerometerForSteering = false;

            ster.SetActive(false);

            tillt.SetActive(true);
        }

        // Change to tilt control
        public void Tilt()
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = false;

            RCC_Settings.Instance.useAccelerometerForSteering = true;

            ster.SetActive(true);

            tillt.SetActive(false);

        }
}
