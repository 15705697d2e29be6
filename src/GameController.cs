/*
 * Runs one mission of the game, chosen by the index saved under "Value". It activates that
 * mission's environment and mission object, spawns the chosen archer, and holds time at zero
 * behind the target panel until Start_Target is called. During play, Update handles the Escape
 * pause, wave pauses and the power bar, while other scripts report kills, hits and the ragdoll
 * through the public methods. Reaching the kill target runs Nextmission, which saves progress; the
 * ragdoll runs GameOver. The isWon and islose flags let only the first of these two outcomes
 * happen, and each end screen freezes time and counts toward ShowAds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
    public int limit_Mission;
    /// <summary>
    /// Compared with wave_limit and Enemytarget in Update to pause waves and stop spawning.
    /// </summary>
    public int total_count;
    public int wave_increment;
    public int wave_limit;
    public float pause_timer;
    public bool wave_pause;
    public bool isspawnEnemy;
    public int hitCount;
    /// <summary>
    /// Index of the current mission, read from "Value" in Awake and used to index MissionArray,
    /// ArchersPoint_List and the target ranges.
    /// </summary>
    private int missionVal;
    public int Archer_Value;

    private int Enemytarget;
    /// <summary>
    /// Hit points shown by the ten PowerImg objects; Start sets it to 20 and PowerLimit lowers it
    /// by one per call.
    /// </summary>
    private int playerPower;


    public GameObject uad;
    public GameObject admob;
  

    public GameObject[] EnvirmentObj;
    public GameObject[] MissionArray;
    public ArcherControll player_Control1;
    public GameObject player;
    Vector3 RagdollPosi;
    public GameObject CamBoy;
    public GameObject MoveControle;
    public Transform BoyValO;
    public Transform HitVal;

    public GameObject PowerImg1;
    public GameObject PowerImg2;
    public GameObject PowerImg3;
    public GameObject PowerImg4;
    public GameObject PowerImg5;
    public GameObject PowerImg6;
    public GameObject PowerImg7;
    public GameObject PowerImg8;
    public GameObject PowerImg9;
    public GameObject PowerImg10;

    public string Archer;

    /// ///// SOUNDS //////


    public AudioClip ArcherHitsound;
    public AudioClip ZombiehitSound;
    public AudioClip ArrowSound;
    public AudioClip ZombieSS;


    /// ///// flags ///////

    public bool isgameOver;
    public bool isrestart;
    public bool ispause;
    public bool ispausebtn;
    public bool ismissionComp;
    public bool ismissionTarget;
    public bool isloading;
    public bool isOver;
    public bool SpawnStart;

    public GameObject LightArcher;
    bool isWon;
    bool islose;
	bool isSoundd;
    int SoundVal;

    public GameObject light1;


    //// public gameobjects//
    public GameObject[] characters_list;
    public GameObject[] ArchersPoint_List;
    GameObject GenArcher;


    // public gameobjects //
    public GameObject pauseObj;

    public bool IsOnce;

    public bool GUI_Toggle;
    public GameObject panel_GO;
    public GameObject Panel_P;
    public GameObject Panel_MC;
    public GameObject Panel_GC;
    public GameObject Panel_T;

    public Text target_Value;
    public Text kills;

    /// <summary>
    /// Neither of these values is read anywhere in this class.
    /// </summary>
    private float native_width = 1280f;
    private float native_height = 800f;

    void Awake()
    {
        missionVal = PlayerPrefs.GetInt("Value");
        // The mission index picks one environment, for example mission 6 uses EnvirmentObj[1], 8
        // uses [2], 9 uses [3], and 0 falls to [0].
        if (missionVal == 6||missionVal == 11 || missionVal == 13 || missionVal == 17 || missionVal == 19 || missionVal == 24||missionVal == 2)
        {
            EnvirmentObj[1].active = true;
        }
        else  if (missionVal == 8 || missionVal == 1||missionVal == 23)
        {
            EnvirmentObj[2].active = true;
        }
        else if (missionVal == 9 || missionVal == 15||missionVal == 21)
        {
            EnvirmentObj[3].active = true;
        }
        else
        {
            EnvirmentObj[0].active = true;
        }

        // Resets static flags on Omni for this load; Menu_ sets isMenuPress back to true before it
        // leaves.
        Omni.isFirstTime = true;
        Omni.isMenuPress = false;

    }

    // Use this for initialization
    void Start()
    {
      
        // The first wave ends once total_count passes one increment.
        wave_limit = wave_increment;
        hitCount = 0;
        isloading = false;

        // Relies on missionVal, which Awake sets before Start runs.
        MissionArray[missionVal].active = true;
        limit_Mission = 6;
        // Set_Archer fills BoyValO and HitVal, which ControlMoveF and GameOver later switch off.
        Set_Archer();
        player = GameObject.FindGameObjectWithTag("Player");
        player_Control1 = player.GetComponent<ArcherControll>();
        // Shows the target panel and sets timeScale to 0, so the mission waits until Start_Target
        // runs.
        MissionTarget();
        // 20 points fill all ten power images, with each image standing for two points in
        // Power_Bar.
        playerPower = 20;
        // Only a saved value of 0 lets the sound methods in this class play their clips.
        SoundVal = PlayerPrefs.GetInt("Soundoff");
    }
    void GetArcherCompo(GameObject Arch)
    {
        
        // Searches direct children for the MainCamera tag, then that child's direct children for
        // Hit1. If several match, the last one wins; if none match, the fields keep their previous
        // values.
        foreach (Transform child in Arch.transform)
        {
            if (child.tag == "MainCamera")
            {
                BoyValO = child;
                foreach (Transform Trs in child)
                {
                    if (Trs.tag == "Hit1")
                        HitVal = Trs;
                }
            }
        }
    }
    public void HideFireButton()
    {
        HitVal.gameObject.SetActive(false);
    }
    public void ShowFireButton()
    {
        HitVal.gameObject.SetActive(true);
    }
    void Update()
    {
        // Keeps looking up the object named "ads" each frame until it exists; the ad calls below
        // skip it while it is null.
        if (admob == null)
        {
            admob = GameObject.Find("ads");
        }
      
        // Escape pauses only while no end, target or pause panel is open and no scene load has
        // begun.
        if (Input.GetKeyUp(KeyCode.Escape) && !isgameOver && !ismissionComp && !ismissionTarget && !ispause && !isloading)
        {
            ControlMoveF();
            Pause();
            pauseObj.SetActive(false);
            Time.timeScale = 0f;
        }
        if (isspawnEnemy)
        {
            // Ends a wave when total_count passes the limit and raises the limit. For example,
            // with wave_increment 5, the sixth count pauses the wave and moves the limit to 10.
            if (total_count > wave_limit)
            {
                wave_pause = true;
                pause_timer = 4f;
                wave_limit += wave_increment;
            }
            GameObject[] enemy_Go = GameObject.FindGameObjectsWithTag("enemy");
            // The 4-second wave break counts down only while no object tagged "enemy" is left.
            if (wave_pause && enemy_Go.Length == 0)
            {
                if (pause_timer > 0f)
                    pause_timer -= Time.deltaTime;
                else
                {
                    wave_pause = false;
                }
            }
        }
        // Checked even when spawning is off. With a target of 5, spawning stops once total_count
        // reaches 10.
        if (total_count >= Enemytarget + 5)
        {
            wave_pause = true;
            pause_timer = 4f;
            isspawnEnemy = false;
        }
        Power_Bar();
    }

    public void ArrowSoundThrow()
    {
        // Plays nothing while the shared AudioSource is busy, so overlapping calls are dropped,
        // not queued.
        if ( SoundVal == 0 && !GetComponent<AudioSource>().isPlaying)
             GetComponent<AudioSource>().PlayOneShot(ArrowSound, 0.5f);
    }
    public void ZombieSound()
    {
        if (SoundVal == 0 && !GetComponent<AudioSource>().isPlaying)
            GetComponent<AudioSource>().PlayOneShot(ZombieSS, 0.5f);
    }
    public void acherLight()
    {

    }
    public void MissionTarget()
    {

        // Kill target by mission range: 0–8 needs 5, 9–15 needs 8, 16–19 needs 15 and 20–24 needs
        // 30. An index outside these ranges keeps the earlier value, which is 0 by default.
        if (missionVal <= 8)
        {
            Enemytarget = 5;
        }
        if (missionVal >= 9 && missionVal <= 15)
        {
            Enemytarget = 8;
        }
        if (missionVal >= 16 && missionVal <= 19)
        {
            Enemytarget = 15;
        }
        if (missionVal >= 20 && missionVal <= 24)
        {
            Enemytarget = 30;
        }
        target_Value.text = Enemytarget.ToString();
        ismissionTarget = true;
        Panel_T.SetActive(true);

        Time.timeScale = 0f;
    }
    public void ragdoll()
    {
        // A death after the win has started is ignored. Setting islose stops countEnemeyDie from
        // starting Nextmission afterwards.
        if (!isWon)
        {
            StartCoroutine(GameOver());
            islose = true;
        }
    }
    public IEnumerator GameOver()
    {
        // WaitForSeconds runs on scaled time, so these steps wait while timeScale is 0.
        yield return new WaitForSeconds(.1f);
        // Swaps the archer's camera for CamBoy, then sends Target1 with the player's transform on
        // the next step.
        BoyValO.gameObject.SetActive(false);
        CamBoy.SetActive(true);
        yield return new WaitForSeconds(.1f);
        CamBoy.SendMessage("Target1", player_Control1.transform);
        ControlMoveF();
        isgameOver = true;
        yield return new WaitForSeconds(1f);
        isOver = true;
       
        // Freezes play only after the one-second wait, so the camera change can show before the
        // panel appears.
        Time.timeScale = 0f;
        pauseObj.SetActive(false);
        panel_GO.SetActive(true);
        ismissionComp = false;
        ShowAds();
    }
    public void countEnemeyDie()
    {
        // Counts every kill, including kills after the target has already been met.
        hitCount++;
        if ( SoundVal == 0 && !GetComponent<AudioSource>().isPlaying)
        GetComponent<AudioSource>().PlayOneShot(ZombiehitSound, 1.5f);
        
        // Only the kill that reaches the target starts Nextmission; isWon is set as it starts.
        if (hitCount >= Enemytarget && !islose && !isWon)
        {
            StartCoroutine(Nextmission());
        }
    }
    IEnumerator Nextmission()
    {
        isWon = true;
        // "Misscomplete" holds the furthest unlocked mission and moves forward only when that
        // mission is the one just won. For example, a saved 4 with mission 4 gives 5, while
        // replaying mission 2 leaves it at 4.
        int currmission  = PlayerPrefs.GetInt("Misscomplete");
        if (currmission == missionVal)
        {
            currmission++;
        }
        yield return new WaitForSeconds(.8f);
            // Winning the last mission with progress at 25 or more shows the game-complete panel
            // and saves nothing. Every other win shows the mission-complete panel and stores the
            // new progress.
            if (currmission >= 25 && missionVal >= 24)
            {
                pauseObj.SetActive(false);
                Panel_GC.SetActive(true);
                ControlMoveF();
                isOver = true;
                ismissionComp = true;
                Time.timeScale = 0f;
            }
            else
            {
                
                ControlMoveF();
                isOver = true;
                Time.timeScale = 0f;
                ismissionComp = true;
                pauseObj.SetActive(false);
                Panel_MC.SetActive(true);
                PlayerPrefs.SetInt("Misscomplete", currmission);
            }

        ShowAds();
    }
    void ShowAds()
    {
        // The counter is stored in PlayerPrefs, so it carries across sessions and grows even when
        // admob is null. An ad is requested at counts 3, 6, 9 and so on.
        int count = PlayerPrefs.GetInt("count");
        count++;
        PlayerPrefs.SetInt("count", count);
        if (PlayerPrefs.GetInt("count") % 3 == 0 && admob != null)
        {
            admob.SendMessage("showVideoAd");
        }
    }
    /// <summary>
    /// Shows the movement control and fire button again; used when play starts or resumes.
    /// </summary>
    void ControlMoveT()
    {
        MoveControle.SetActive(true);
        HitVal.gameObject.SetActive(true);
    }
    /// <summary>
    /// Hides the movement control and fire button whenever play stops for a panel or an end screen.
    /// </summary>
    void ControlMoveF()
    {
        MoveControle.SetActive(false);
       HitVal.gameObject.SetActive(false);
    }
    public void PowerLimit()
    {
		// isSoundd blocks the hit sound for half a second through SoundTimer. The power still
		// drops on every call.
		if ( SoundVal == 0 && !GetComponent<AudioSource>().isPlaying && !isSoundd) {
            isSoundd = true;
			GetComponent<AudioSource>().PlayOneShot(ArcherHitsound, 0.5f);
            StartCoroutine(SoundTimer());
		}
		playerPower--;
    }
    IEnumerator SoundTimer()
    {
        yield return new WaitForSeconds(0.5f);
        isSoundd = false;
    }
    public void Pause()
    {
        // Shows a native ad while paused; each exit path below asks to hide it.
        if (admob != null)
        {
            admob.SendMessage("showNativeAd");
        } 
        ispause = true;
        Panel_P.SetActive(true);
		Debug.Log ("Pause,,  ");
        isOver = true;
        ControlMoveF();
        Time.timeScale = 0f;
    }


    /// <summary>
    /// timeScale is global and survives a scene load, so it is set back to 1 before reloading.
    /// isloading keeps Escape from pausing in the meantime.
    /// </summary>
    public void Restart_GO()
    {
        isloading = true;
        Time.timeScale = 1f;
        if (admob != null)
        {
            admob.SendMessage("hideNativeAd");
        }
        Application.LoadLevel(Application.loadedLevel);
    }
    public void Next_Mission()
    {
        isloading = true;
        Debug.Log("<< " + missionVal + "is the completed mission Val");
        // Saves the next index under "Value", which Awake reads after the reload; for example, 7
        // becomes 8.
        missionVal++;
        Debug.Log(">> " + missionVal + "is the next mission Val");
        PlayerPrefs.SetInt("Value", missionVal);
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevel);
    }
    public void Start_Target()
    {
        // Called from the target panel; it undoes the freeze that MissionTarget set.
        Time.timeScale = 1f;
        ismissionTarget = false;
        Panel_T.SetActive(false);
        ControlMoveT();
    }
    public void Menu_()
    {
        // Sets the Omni flag before leaving for MainScene; Awake cleared it on this load.
        Omni.isMenuPress = true;
        isloading = true;
        Time.timeScale = 1f;
        if (admob != null)
        {
            admob.SendMessage("hideNativeAd");
        }
        Application.LoadLevel("MainScene");
    }

    public void resume()
    {
        Debug.Log("Resume,,,  ");
        ControlMoveT();
        Panel_P.SetActive(false);
        if (admob != null)
        {
            admob.SendMessage("hideNativeAd");
        }
        // Clears the pause flags so that Escape can pause again.
        IsOnce = false;
        isOver = false;
        ispause = false;
        Time.timeScale = 1f;
    }
    /// <summary>
    /// Has the same steps as Restart_GO.
    /// </summary>
    public void Restart_p()
    {
        isloading = true;
        Time.timeScale = 1f;
        if (admob != null)
        {
            admob.SendMessage("hideNativeAd");
        }
        Application.LoadLevel(Application.loadedLevel);
    }

    void Power_Bar()
    {
        // Image n hides once power is at or below 2·(n−1). Starting at 20, the tenth image goes at
        // 18 and the first at 0. Nothing here shows the images again.
        if (playerPower <= 0)
        {
            PowerImg1.SetActive(false);
        }
        if (playerPower <= 2)
        {
            PowerImg2.SetActive(false);

        }
        if (playerPower <= 4)
        {
            PowerImg3.SetActive(false);
        }
        if (playerPower <= 6)
        {
            PowerImg4.SetActive(false);
        }
        if (playerPower <= 8)
        {
            PowerImg5.SetActive(false);
        }
        if (playerPower <= 10)
        {
            PowerImg6.SetActive(false);
        }
        if (playerPower <= 12)
        {
            PowerImg7.SetActive(false);
        }
        if (playerPower <= 14)
        {
            PowerImg8.SetActive(false);
        }
        if (playerPower <= 16)
        {
            PowerImg9.SetActive(false);
        }
        if (playerPower <= 18)
        {
            PowerImg10.SetActive(false);
        }
    }

    void Set_Archer()
    {
        // ArcherVal values 0–7 pick characters_list[n], placed at this mission's spawn point and
        // parented under its mission object. Any other value spawns nothing and leaves BoyValO and
        // HitVal unset.
        int Arc_num = PlayerPrefs.GetInt("ArcherVal");
        if (Arc_num == 0)
        {
            GenArcher = Instantiate(characters_list[Arc_num], ArchersPoint_List[missionVal].transform.position, ArchersPoint_List[missionVal].transform.rotation);
            GenArcher.transform.parent = MissionArray[missionVal].transform;
            GenArcher.name = "arissa";
            Debug.Log(GenArcher.name);
            GetArcherCompo(GenArcher);
            Archer = "Girl1";
        }
        else if (Arc_num == 1)
        {
            GenArcher = Instantiate(characters_list[Arc_num], ArchersPoint_List[missionVal].transform.position, ArchersPoint_List[missionVal].transform.rotation);
            GenArcher.transform.parent = MissionArray[missionVal].transform;
            GenArcher.name = "adnan prefeb";
            Debug.Log(GenArcher.name);
            GetArcherCompo(GenArcher);
            Archer = "Boy1";
        }
        else if (Arc_num == 2)
        {
            GenArcher = Instantiate(characters_list[Arc_num], ArchersPoint_List[missionVal].transform.position, ArchersPoint_List[missionVal].transform.rotation);
            GenArcher.transform.parent = MissionArray[missionVal].transform;
            GenArcher.name = "erica archer";
            Debug.Log(GenArcher.name);
            GetArcherCompo(GenArcher);
            Archer = "Girl2";
        }
        else if (Arc_num == 3)
        {
            GenArcher = Instantiate(characters_list[Arc_num], ArchersPoint_List[missionVal].transform.position, ArchersPoint_List[missionVal].transform.rotation);
            GenArcher.transform.parent = MissionArray[missionVal].transform;
            GenArcher.name = "kachujin";
            Debug.Log(GenArcher.name);
            GetArcherCompo(GenArcher);
            Archer = "Girl3";
        }
        else if (Arc_num == 4)
        {
            GenArcher = Instantiate(characters_list[Arc_num], ArchersPoint_List[missionVal].transform.position, ArchersPoint_List[missionVal].transform.rotation);
            GenArcher.transform.parent = MissionArray[missionVal].transform;
            GenArcher.name = "Ao3";
            Debug.Log(GenArcher.name);
            GetArcherCompo(GenArcher);
            Archer = "Girl4";
        }
        else if (Arc_num == 5)
        {
            GenArcher = Instantiate(characters_list[Arc_num], ArchersPoint_List[missionVal].transform.position, ArchersPoint_List[missionVal].transform.rotation);
            GenArcher.transform.parent = MissionArray[missionVal].transform;
            GenArcher.name = "GameModel/girl archer";
            Debug.Log(GenArcher.name);
            GetArcherCompo(GenArcher);
            Archer = "Girl";
        }
        else if (Arc_num == 6)
        {
            GenArcher = Instantiate(characters_list[Arc_num], ArchersPoint_List[missionVal].transform.position, ArchersPoint_List[missionVal].transform.rotation);
            GenArcher.transform.parent = MissionArray[missionVal].transform;
            GenArcher.name = "boy archer";
            Debug.Log(GenArcher.name);
            GetArcherCompo(GenArcher);
            Archer = "Boy";
        }
        else if (Arc_num == 7)
        {
            GenArcher = Instantiate(characters_list[Arc_num], ArchersPoint_List[missionVal].transform.position, ArchersPoint_List[missionVal].transform.rotation);
            GenArcher.transform.parent = MissionArray[missionVal].transform;
            GenArcher.name = "basic_bandit";
            Debug.Log(GenArcher.name);
            GetArcherCompo(GenArcher);
            Archer = "Boy2";
        }
    }
}
