/*
 * Runs the main menu as a chain of panels (menu, character selection, sensitivity, mission list
 * and loading), with Escape stepping back along the same chain. Choices pass to later scenes
 * through PlayerPrefs: the archer index as "ArcherVal", the mission as "Value" and the slider as
 * "senstivityValue", while "Misscomplete" decides which mission buttons are unlocked. The
 * character carousel turns in 45 degree steps toward a target rotation that Update eases toward,
 * and player_id tracks the shown archer within 0 to 7. An object named "ads" is found lazily and
 * driven only through SendMessage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


[AddComponentMenu("UI/UI Resizer")]

public class MainMenu : MonoBehaviour {

	 public bool isSoundoff;
	 public bool isMusicoff;
	 public bool isloading;
	 public bool issureMsg;
	 public bool isSelectMission;
	 public bool isMainMenu;
	 public int currmission; 
	 public bool FirstPage;
	 public bool SecondPage;
	 public bool isArcherSelect;
	 public GameObject admob;


	 public GameObject BoyArcher;
	 public GameObject GirlArcher;
	 public int Music; 
	 public int Sound;
	 public GameObject []characters_list;
	 public GameObject Character_Container;
	 public Button[] Mission_Buttons;
	
	 public int x; 
	 public int y; 
	 public int w; 
	 public int h; 
	
	 private int player_id;
	 public GameObject Sound_B_On;
	 public GameObject Sound_B_Off;
	 public GameObject Music_B_On;
	 public GameObject Music_B_Off;
	 public bool isRotate_Left;
	 public bool isRotate_Right;
	 private Quaternion targetRotation;
	 private int yRotation;
	 
	 
	 
	 private bool isAd;
	 public GameObject isSenstivity;
	 public GameObject GirlSenstivity;
	 public GameObject BoySenstivity;

	 public MouseLook Senstivity_;
	 public Slider mainSlider;
	 public GameObject stopCam;
	 private GameObject charcter_select;
	 public GameObject Panel_Menu;
	 public GameObject Panel_Exit;
	 public GameObject Panel_Selection;
	 public GameObject Panel_Mission;
	 public GameObject Panel_Loading;

	 public float smooth = 1f;

	 private float native_width = 1280;
	 private float native_height = 800;

	void Start () {
		Time.timeScale = 1;
		// Highest unlocked mission index; SelectMission enables buttons up to and including it.
		currmission=PlayerPrefs.GetInt("Misscomplete");
		isMainMenu=true;
		isSelectMission=false;
		isArcherSelect=false;
		// Both keys are written as 0 just before they are read, so Sound and Music are 0 here, the
		// music plays and the on buttons are shown.
		PlayerPrefs.SetInt("Soundoff",0);
		PlayerPrefs.SetInt("Music",0);
		Sound = PlayerPrefs.GetInt("Soundoff");
		Music = PlayerPrefs.GetInt("Music");
		if(Music==0)
		{
		GetComponent<AudioSource>().Play();	
		Music_B_On.SetActive(true);
		}
		else
		{
		Music_B_Off.SetActive(true);
		GetComponent<AudioSource>().Stop();
		}
		
		if(Sound==1)
		{
			Sound_B_Off.SetActive(true);
		}
		else
		{ 
			Sound_B_On.SetActive(true);
		}

		targetRotation = this.transform.rotation;
 	}
	
	void Update () {
		// The lookup repeats each frame until an object named "ads" exists, and the banner request
		// is sent only in the frame it is found.
		if(admob==null)
		  {
			   admob = GameObject.Find("ads");
			   if(admob != null)
			   admob.SendMessage("ShowBanner");
		  }

		// Each flag is cleared as soon as it is read, so one button press adds one 45 degree step
		// to the target.
		if(isRotate_Left)
		{	isRotate_Left=false;
			targetRotation *= Quaternion.AngleAxis( -45, Vector3.up );
		}
		if(isRotate_Right)
		{
			isRotate_Right=false;
			targetRotation *= Quaternion.AngleAxis( 45, Vector3.up );	
		}

		// Each frame eases a fraction of the remaining angle; with smooth at 1 and 60 frames per
		// second that fraction is about 0.17.
		Character_Container.transform.rotation = Quaternion.Lerp(Character_Container.transform.rotation, targetRotation, 10*smooth * Time.deltaTime ); 
 
		// Only the first active panel in this order is handled, so one Escape press steps back one
		// screen.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			 if(Panel_Mission.activeSelf)
			 {
				 Panel_Mission.SetActive(false);
				 isSenstivity.SetActive(true);
				 // ArcherVal indexes characters_list directly, so it must be a valid index for
				 // that array.
				 characters_list[PlayerPrefs.GetInt("ArcherVal")].SetActive(true);
			 }
			 else if(isSenstivity.activeSelf)
			 {
				characters_list[PlayerPrefs.GetInt("ArcherVal")].SetActive(false);
				isSenstivity.SetActive(false); 
				stopCam.SetActive(true);
				Character_Container.SetActive(true);
				Panel_Selection.SetActive(true);
			 }
			 else if(Panel_Selection.activeSelf)
			 {
				 Panel_Selection.SetActive(false);
				 Panel_Menu.SetActive(true);
				 Character_Container.SetActive(false);
			 }
			 else if(Panel_Menu.activeSelf)
			 {
				Panel_Menu.SetActive(false);
				if(admob != null)
				{
					admob.SendMessage("showNativeAd");
				}
				Panel_Exit.SetActive(true);
			 }
			 else
			 {
				Debug.Log("default");
			 }
		}
	}

  private void SelectMission()
  {
	  // Buttons at indices above currmission are locked and their first child is hidden; for
	  // example, currmission 2 leaves buttons 0, 1 and 2 usable.
	  for(int i=0; i < Mission_Buttons.Length; i++)
	  {
		 if(i > currmission)
		 {
			 Mission_Buttons[i].interactable=false;
		     Mission_Buttons[i].transform.GetChild(0).gameObject.SetActive(false);

		 }
		 else 
		 {
			  Mission_Buttons[i].interactable=true;
			   Mission_Buttons[i].transform.GetChild(0).gameObject.SetActive(true);
		 }

	  }
  }
  
   public void OnBtnClick(int val) 
   {
	   // Stores the chosen mission for the next scene before the loading wait begins.
	   PlayerPrefs.SetInt("Value",val);
	   StartCoroutine (Loading_TimerWait ());
   }
	IEnumerator Loading_TimerWait()
	{

		Panel_Loading.SetActive(true);
		Panel_Mission.SetActive(false);
		if(admob != null)
		{
			admob.SendMessage("HideBanner");
			// The interstitial is requested only when Omni.isFirstTime is true and the ads object
			// exists.
			if(Omni.isFirstTime)
			admob.SendMessage("ShowInterstitial");
		}
				// A two second wait on scaled time, which Start set to 1, runs before GameScene
				// loads.
				yield return new WaitForSeconds(2);
		 Application.LoadLevel("GameScene");
		
	}

	public void Senstivity_check()
	{
		int i=PlayerPrefs.GetInt("ArcherVal");
		  stopCam.SetActive(false);
		
		// Each branch activates characters_list[i] for one value from 0 to 7; any other stored
		// value activates none.
		if(i==0)
		{
		  characters_list[i].SetActive(true);
		}
		else if(i==1)
		{
		  characters_list[i].SetActive(true);
		}
		else if(i==2)
		{
		  characters_list[i].SetActive(true);
		}
		else if(i==3)
		{
		  characters_list[i].SetActive(true);
		}
		else if(i==4)
		{
		  characters_list[i].SetActive(true);
		}
		else if(i==5)
		{
		  characters_list[i].SetActive(true);
		}
		else if(i==6)
		{
		  characters_list[i].SetActive(true);
		}
		else if(i==7)
		{
		  characters_list[i].SetActive(true);
		}
		
		GetSensitivityCompn();
		
		isSenstivity.SetActive(true);
	}
        
    private void GetSensitivityCompn()
	{
		// Takes the MouseLook on the object tagged "Player" and applies the slider to both axes;
		// GetSliderValue relies on this lookup having run first.
		Senstivity_ = GameObject.FindGameObjectWithTag("Player").GetComponent<MouseLook>();
		Senstivity_.sensitivityX = mainSlider.value;
		Senstivity_.sensitivityY = mainSlider.value;
	}
	public void GetSliderValue()
	{
		Senstivity_.sensitivityX = mainSlider.value;
		Senstivity_.sensitivityY = mainSlider.value;
	}

	public void Back_btn()
	{
		characters_list[PlayerPrefs.GetInt("ArcherVal")].SetActive(false);
		isSenstivity.SetActive(false);
		stopCam.SetActive(true);
		Character_Container.SetActive(true);
		Panel_Selection.SetActive(true);
			BoyArcher.SetActive(true);
			GirlArcher.SetActive(true);
	}
	public void Ok_btn()
	{
			stopCam.SetActive(true);
			characters_list[PlayerPrefs.GetInt("ArcherVal")].SetActive(false);
			isSenstivity.SetActive(false);
			Panel_Mission.SetActive(true);
			SelectMission();
			FirstPage=true;
			// Saves the slider value so the sensitivity chosen here carries over.
			PlayerPrefs.SetFloat("senstivityValue", mainSlider.value);
	}

	//Buttons List
	public void Play()
	{
		Panel_Menu.SetActive(false);
		Panel_Selection.SetActive(true);
		Character_Container.SetActive(true);
		BoyArcher.SetActive(true);
		GirlArcher.SetActive(true);
	}
	
	public void Rate()
	{
		Application.OpenURL("market://details?id=com.example.archerygame");
	}
	
	public void More()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}

	public void Set_Sound_On()
	{
		Debug.Log("S_ON");
		PlayerPrefs.SetInt("Soundoff",1);
		Sound_B_On.SetActive(false);
		Sound_B_Off.SetActive(true);
	}

	public void Set_Sound_Off()
	{
		Debug.Log("S_OFF");
		PlayerPrefs.SetInt("Soundoff",0);
		Sound_B_On.SetActive(true);
		Sound_B_Off.SetActive(false);
	}
	public void Set_Music_On()
	{
		Debug.Log("M_ON");
		PlayerPrefs.SetInt("Music",1);
		GetComponent<AudioSource>().Stop();
		Music_B_On.SetActive(false);
		Music_B_Off.SetActive(true);
	}
	
	public void Set_Music_Off()
	{
		Debug.Log("M_OFF");
		GetComponent<AudioSource>().Play();
		PlayerPrefs.SetInt("Music",0);
		Music_B_On.SetActive(true);
		Music_B_Off.SetActive(false);
	}

	public void Rotate_Left()
	{
		isRotate_Left=true;
				// player_id wraps from 7 back to 0 while the carousel turns by -45 degrees, which
				// keeps the index in the 0 to 7 range that Senstivity_check uses.
				player_id++;		        
            	if(player_id>7)
            	{
					player_id=0;
            	} 
            Debug.Log("player_id" + player_id);
    }
	
	public void Rotate_Right()
	{
		isRotate_Right=true;
				// Steps the other way, wrapping from 0 to 7.
				player_id--;
            	if(player_id<0)
            	{
					player_id=7;
            	}
            Debug.Log("player_id" + player_id);     
	}
	
	public void S_Next()
	{
		// Commits the carousel index as ArcherVal, which Senstivity_check then reads back to show
		// that archer.
		PlayerPrefs.SetInt("ArcherVal",player_id);
		Debug.Log(" player_id " + player_id);
		Debug.Log(" player value after selection" + PlayerPrefs.GetInt("ArcherVal"));
		Character_Container.SetActive(false);
		Panel_Selection.SetActive(false);
		Senstivity_check();
	}
	
	public void Yes()
	{
		Application.Quit();	
	}
	public void No()
	{
		if(admob != null)
			{
				admob.SendMessage("hideNativeAd");
			}
		Panel_Exit.SetActive(false);
			Panel_Menu.SetActive(true);
		    // Restores normal time scale when leaving the exit prompt.
		    Time.timeScale=1;
		
	}
	
}
