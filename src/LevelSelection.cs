/*
 * Builds a paged grid of level buttons under btnContainer. Start locks every button, then unlocks
 * those up to the saved progress of the vehicle stored in "car", and gives each button a cycling
 * background sprite and a "LEVEL n" label. levelBttn then shows only the two buttons starting at
 * LevelNumber. Swipes, left_bttn and right_bttn move that window by two, between 0 and 18.
 * levelLoad takes the level from the pressed button's name, saves it as CurrentLevel and loads the
 * play scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

 
        public Image btnContainer;
    public float smooth;
    int  LevelNumber;
     
	public Sprite[] ExtraTexture;
    public static int  LevelCompleted;
	public float minSwipeDistY;
	public float minSwipeDistX;
	private Vector2 startPos;
    
    int carNumber;
    void Start () {
        LevelNumber = 0;


        carNumber = PlayerPrefs.GetInt("car");
			int spriteIndex = 0;

			// The loop starts at 1, so the first level button is never disabled here.
			for (int i=1; i < btnContainer.transform.childCount; i++) {
							btnContainer.gameObject.transform.GetChild (i).GetComponent<Button> ().interactable = false;
					}
        if (carNumber == 1 )
        {

            // The comparison is inclusive, so a saved "Car1Level" of 3 unlocks children 0 to 3,
            // which is four levels.
            for (int i = 0; i <= PlayerPrefs.GetInt("Car1Level"); i++)
            {
                btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable = true;
            }
        }
        if (carNumber == 2)
        {

            for (int i = 0; i <= PlayerPrefs.GetInt("Car2Level"); i++)
            {
                btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable = true;
            }
        }
        if (carNumber == 3)
        {

            for (int i = 0; i <= PlayerPrefs.GetInt("Car3Level"); i++)
            {
                btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable = true;
            }
        }
       
              
			 for (int i = 0; i < btnContainer.gameObject.transform.childCount; i++) {
			
					// spriteIndex cycles 0 to 4, so ExtraTexture needs five sprites, and child 5
					// wraps back to sprite 0.
					btnContainer.gameObject.transform.GetChild (i).GetComponent<Image> ().overrideSprite = ExtraTexture [spriteIndex];
					Debug.Log (btnContainer.gameObject.transform.GetChild (i).GetComponent<Image> ().sprite.name);
					if (spriteIndex == 4)
							spriteIndex = 0;
					else 
							spriteIndex++;
                    btnContainer.gameObject.transform.GetChild (i).transform.GetChild (0).GetComponent<Text> ().text = "LEVEL " + (i+1);  }

        if (PlayerPrefs.GetInt("soundOnOff") == 0)
        {
            if (AudioListener.pause)
                AudioListener.pause = false;
           
        }
        levelBttn();
	}
    void  levelBttn(int level = 0){
        for (int i = 0; i < btnContainer.gameObject.transform.childCount; i++)
        {
            btnContainer.gameObject.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Shows children LevelNumber and LevelNumber + 1. At the cap of 18 those are children 18
        // and 19, so the container needs 20 children.
        for (int i = LevelNumber; i < LevelNumber+2; i++)
        {
            btnContainer.gameObject.transform.GetChild(i).gameObject.SetActive(true);
        }
    }
	void Update () {
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			
			switch (touch.phase)
			{
			case TouchPhase.Began:
				startPos = touch.position;
				break;
				
			case TouchPhase.Ended:
				
				// Only horizontal travel counts, so a mostly vertical drag rarely passes
				// minSwipeDistX.
				float swipeDistHorizontal = (new Vector3(touch.position.x,  0, 0) - new Vector3(startPos.x,  0, 0)).magnitude;
				
				if (swipeDistHorizontal > minSwipeDistX)
				{
					// A positive sign means the finger moved right, which pages back to earlier
					// levels.
					float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
					if (swipeValue > 0)
					{
						if (LevelNumber> 0){
							LevelNumber-= 2 ;
							levelBttn(1);
							Debug.Log("left_bttn");
						}//left swipe
					}
					else if (swipeValue < 0) 
					{
						if(LevelNumber < 18){
							LevelNumber += 2 ;
							levelBttn(2);
							Debug.Log("right_bttn");
						}
					}//right swipe
				}
				break;
			}
		}

	}



	public void levelLoad(BaseEventData eventData){
	
		if (eventData.selectedObject == null)
				return;
		string btnName = eventData.selectedObject.name;
		
		// Button names are expected to start with a number before '_'. For example, "7_Btn" gives
		// level 7, and a name with no leading number makes int.Parse throw.
		string[] nameParts = btnName.Split ('_');
		 		
			int level = int.Parse(nameParts [0]);
		// Stores UINumber as 0 so the main menu reopens on its first canvas.
		PlayerPrefs.SetInt ("UINumber", 0);
		PlayerPrefs.SetInt ("CurrentLevel", level);
		Application.LoadLevel ("Level1");   }

	 
		void changeStat() {
		}
		public void left_bttn() {
			if (LevelNumber> 0){
				LevelNumber-= 2 ;
				levelBttn(1);
				Debug.Log("left_bttn");
			}
			
		}
		public void right_bttn() {
			if(LevelNumber < 18){
				LevelNumber += 2 ;
				levelBttn(2);
				Debug.Log("right_bttn");
			}
			
			}
			
		public void LevelSelection_Back() {
			Debug.Log("Load Velect Selection Screen");
			Application.LoadLevel("Vehicleselect");
		}

    public void ResetGame()
    {
        // Rerunning Start recomputes unlocks from PlayerPrefs and resets the page to 0.
        this.Start();
    }
}
