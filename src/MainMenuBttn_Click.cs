/*
 * Runs the main menu. On a first launch, when "_isLoginOnce" is not "True", it seeds default
 * volumes, controls, sound on and ownership of vehicle 1. It then applies the volume, score, sound
 * button sprite and the canvas saved in UINumber. Update bobs the floating canvases, and Escape
 * switches the camera between alltarget[3] and the mount for the current menu. setMenuNumber
 * enables one canvas and saves its index. resetGame wipes PlayerPrefs and restarts this menu and
 * both selection screens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

 
public class MainMenuBttn_Click : MonoBehaviour
{

	        public const float DefaultVolumeLevel = 0.5f;
			public static int TotalScore ;
			public GameObject warning_panel;
	        public Sprite[] soundBttnTexture;
			public Image  soudnBttn;
			public CarSelection carSelection;
			public LevelSelection  levelselection;
     		public AudioSource bgSound;
			private float[] y0 ;

	public Transform[] floatingCanvas;	 
	public Flying_Camera flyingCamera;
	public Canvas[] canv;
	void Awake ()
	{
		
	}
	void Start ()
	{
			// Fixed at four slots, so floatingCanvas can hold at most four transforms.
			y0 =  new float[4];
			for(int i=0;i<floatingCanvas.Length;i++)
			{	 
				y0[i] = floatingCanvas[i].position.y;  
						}
					
		 
				
			string isLoginOnce = PlayerPrefs.GetString ("_isLoginOnce");
						if (isLoginOnce != "True") {
								PlayerPrefs.SetString ("_isLoginOnce", "True");
								PlayerPrefs.SetFloat ("SFXVolumeLevel", 1.0F);
								PlayerPrefs.SetFloat ("VolumeLevel", DefaultVolumeLevel);
								PlayerPrefs.SetInt ("Controller", 0);	
								// Marks vehicle 1 as owned, which matches its zero price on the
								// picker screen.
								PlayerPrefs.SetInt ("car1", 1);
								PlayerPrefs.SetInt ("car", 1);
               					PlayerPrefs.SetString("AD", "True");
						PlayerPrefs.SetInt ("soundOnOff", 0);

 
				}
							
		if (isLoginOnce == "True") {
					
			print (" isLoginOnce " + isLoginOnce);
		
				}
			
		Debug.Log (PlayerPrefs.GetFloat ("VolumeLevel"));
		
		bgSound.volume = PlayerPrefs.GetFloat ("VolumeLevel");
		bgSound.enabled = true;
	  
		 
		TotalScore = PlayerPrefs.GetInt ("TotalScore");
		Text scoreText = GameObject.Find ("ScoreText").GetComponent<Text> ();
		scoreText.text = "Score : " + TotalScore;
		if (PlayerPrefs.GetInt ("soundOnOff") == 0) {
						if (AudioListener.pause)
								AudioListener.pause = false;
				} else
						AudioListener.pause = true;
		if (AudioListener.pause) {
			soudnBttn.overrideSprite = soundBttnTexture [1];
		} else { 
			soudnBttn.overrideSprite = soundBttnTexture [0];
		}
		setMenuNumber (PlayerPrefs.GetInt ("UINumber"));
	}

	void Update() {
		for (int i = 0; i < floatingCanvas.Length; i++) {
			// Each canvas oscillates between y0 - 0.2 and y0 + 0.2, with a period of 2π, about 6.3
			// seconds.
			floatingCanvas[i].position = new Vector3(floatingCanvas[i].position.x , y0[i] - 0.2f* Mathf.Sin(1  * Time.time),floatingCanvas[i].position.z  );     
		}

		 
	
		if(Input.GetKeyDown(KeyCode.Escape)){
			Debug.Log(PlayerPrefs.GetInt ("UINumber"));
			// Escape first moves to mount 3. Pressing it again returns to the mount indexed by the
			// saved UINumber.
			if(flyingCamera.currentMount != flyingCamera.alltarget[3])
				flyingCamera.currentMount = flyingCamera.alltarget[3];
			else
				flyingCamera.currentMount = flyingCamera.alltarget[PlayerPrefs.GetInt ("UINumber")];
			}
		}
		
	 
 
  public 	void setMenuNumber(int i = 0){
		
		// With i = 1 and three canvases, only canv[1] is enabled. An out-of-range i disables all
		// of them but is still saved.
		for (int j = 0; j <canv.Length; j++) {
			Debug.Log("i "+i+" j "+j);
				if(i== j)
				canv[j].enabled = true;
			else
                canv[j].enabled = false;
            }
			
			PlayerPrefs.SetInt("UINumber",i);
		}
		
		public void resetGame(){
			// Clearing everything removes "_isLoginOnce" too, so the Start call below seeds the
			// first-launch defaults again.
			PlayerPrefs.DeleteAll();
			Start();
			carSelection.ResetGame();
			levelselection.ResetGame();
		}
		public void warning_cancel(){
			flyingCamera.currentMount = flyingCamera.alltarget[PlayerPrefs.GetInt ("UINumber")];
		}
 
		public void clickSound(){
			
		}
 
 
		public void Quit_app(){
     
     		Application.Quit();
		}
	
	public void soundOnOff(){
			// The saved value is 1 when muted and 0 when sound is on, matching the checks in
			// Start.
			AudioListener.pause = !AudioListener.pause ;
 
					if (AudioListener.pause ) {
						soudnBttn.overrideSprite = soundBttnTexture [1];
						PlayerPrefs.SetInt("soundOnOff",1);
				} else {
							soudnBttn.overrideSprite = soundBttnTexture [0];
						PlayerPrefs.SetInt("soundOnOff",0);
						}
 
		}
		public void play(){
			
		}

	public void Moregames(){ 
		// The link opens only while the warning panel is hidden.
		if(!warning_panel.activeSelf)
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		}
}
