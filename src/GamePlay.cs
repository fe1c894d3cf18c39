/*
 * Runs one level. Start resets the static flags and starts Initializ, which spawns the chosen
 * vehicle and the level's animals from TrollyManagement tables, reads the UI text fields and,
 * after about 1.1 seconds, shows the play panels. Panels are switched by index through
 * SetActiveItem, and lastUi records the latest one so that Escape, cancel buttons and loss
 * handlers know which panel is up. Each enemyDown lowers ParkingAreaLeft and pays coins, and at
 * zero LeveComplete saves per-car progress and a score. Damage, timeout and rewarded-ad results go
 * through levelFailed, Timeup and HandleShowResult, each guarded by GameStart so that a level ends
 * only once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;

public class GamePlay : MonoBehaviour
{
    public enum GameType { Alpha, Beta }

    /// <summary>
    /// Alpha makes loadGameAssets set the timer to 0, while Beta uses the per-car, per-level limit
    /// plus extra time.
    /// </summary>
    public GameType gametype = new GameType();

    /// <summary>
    /// These are static, so they persist across scene loads. Start and Initializ reset GameStart,
    /// levelDone and ParkingAreaLeft, but parkingBG and trollyAttached are not touched here.
    /// </summary>
    public static bool GameStart = false;
    public static int ParkingAreaLeft;
    public static GameObject parkingBG;
    public static int levelDone = 0;
    public static bool trollyAttached = false;
    #region Public game objects and  Variables

    public Sprite[] StartSprite;

    /// <summary>
    /// Panels are indexed by the numbers passed to SetActiveItem, and null entries are skipped
    /// there.
    /// </summary>
    public GameObject[] UI;
    public GameObject[] Players;
    public GameObject[] tut;
    public GameObject[] levelProps;
    public Canvas MainCanvas;
    public GameObject arrow;
    public GameObject shadow;
    public GameObject Force;
    public GameObject EnemyContainer;
    public GameObject levelPropsPostion;
    public GameObject healthSlider;
    public GameObject coinAnimation;

    [HideInInspector] public GameObject PlayerVehicle;

    [HideInInspector]
    public int CarNumber = 0;
    [HideInInspector]
    public int currentlevel;
    [HideInInspector]
    public GameObject lastPostionObject;

    //UI script plays a final role in this Game so check it
    //tempObj stores all the UI to load in requied scenerio

    #endregion
    //Public game objects and  Variables

    #region Private variables and game objects

    private Image CollisionSprite;
    private Text PText, fps, parking_txt, Coin_txt, Distance_Text;
    private bool sceneLoaded = false;

    [HideInInspector]
    public GameObject[] parkingArea;
    private GameObject player;


    #endregion
    //Private game objects and  Variables

    //Game varibles
    [HideInInspector]
    public int totalParked = 0;
    private int totalParking, levelToUnlock, life;
    private int lastUi, totalCoin, levelscore;


    #region Useer Defined Function(s)

    /// <summary>
    /// Holds one value per level for 20 levels. _RandomNumber rejects any marker index above the
    /// entry for currentlevel.
    /// </summary>
    private int[] playerPostion = new int[20] { 0, 21, 3, 8, 9, 4, 1, 14, 13, 16, 17, 8, 15, 11, 15, 16, 17, 13, 12, 1 };
    /// <summary>
    /// tempObj holds the panel indices last passed to SetActiveItem, and usedPositions is sized in
    /// loadCar and filled by _RandomNumber.
    /// </summary>
    private int[] tempObj,usedPositions, oldValue = new int[0];
    private int randomNumber;
    private int parkingAreaAdded;
    /// <summary>
    /// Next free slot in usedPositions for _RandomNumber.
    /// </summary>
    private int nextValue =0;

    [HideInInspector]
    public Vector3 newPostion;
    [HideInInspector]
    public Vector3 newRotaion;
    bool positionFree;
    /// <summary>
    /// Set on the first pass of loadCar's spawn loop, so path entry 0 places the player and every
    /// later entry spawns an animal.
    /// </summary>
    bool playerPlaced;

    #endregion
    private soundControll soundhandler;
    public GameObject _EnemyPosition;
    public GameObject[] Enemy_;

    TrollyManagement trollyData;
    public bl_MiniMap miniMap;
    GameObject carload;

    public GameObject MiniMap;
    public GameObject miniMapButton;

    AD Ad;
    #region Starting Function
    void Start()
    {
        Ad = GetComponent<AD>();
        GameStart = false;
        // timeScale is global and carries over scene loads, and Pause and the offer panels set it
        // to 0, so it is reset here.
        Time.timeScale = 1;
        sceneLoaded = false;
        levelDone = 0;
        StartCoroutine(Initializ());
        
        // Keeps the screen awake during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        soundhandler = transform.GetComponent<soundControll>();
        soundhandler.sound_();
    }

    #endregion 
    //Starting Function

    #region Update is called once per frame
    // Update is called once per frame
    void Update()
    {
        // Escape is ignored until Initializ finishes and after the level has ended.
        if (Input.GetKeyDown(KeyCode.Escape) && sceneLoaded && GameStart)
        {
            // Panels 11 and 12 are the buy-life and more-time offers set by collisioneffect and
            // getMoreTimePanel, and Escape must not dismiss them.
            if (lastUi == 11 || lastUi == 12)
            {
                return;
            }
            RandomAd.AdLoaded = false;
            // UI[3] is the panel Pause shows, so Escape toggles between Pause and Resume.
            if (!UI[3].activeSelf)
            {
                Pause();
            }
            else
            {
                Time.timeScale = 1;
                Resume();
            }
        }
    }

    #endregion 
    // Update is called once per frame

    #region After all components are loaded
    //After all components are loaded
    IEnumerator Initializ()
    {
        #region LoadAssets
        //Loading  Assets
        trollyData = GetComponent<TrollyManagement>();
      
        // loadCar needs trollyData from the line above and must run before loadGameAssets, which
        // reads the CarNumber and currentlevel that loadCar sets.
        loadCar();
        loadGameAssets();
        #endregion
        //Loading  Assets


        //Making UI(game Bg) Active till everything Loaded
        tempObj = new int[] { 6 };
        // Only panel 6 stays visible while assets load.
        SetActiveItem(tempObj);
        lastUi = 6;

        // Places the arrow at this car's first offset.
        arrowDistance(0);
       
        yield return new WaitForSeconds(0.1f);
        // Together with the line above, play begins 1.1 seconds after loading.
        yield return new WaitForSeconds(1f);
        int uicheck = PlayerPrefs.GetInt("UIcheck");


        // loadCar sizes parkingArea to the path length, but the first path point holds the player,
        // so the last slot stays empty. Subtracting 1 gives the animal count: a path of 5 points
        // gives 4 animals and ParkingAreaLeft 4.
        totalParking = parkingArea.Length -1;
        ParkingAreaLeft = totalParking;
        GameStart = true;

        updateStatus();
        // On level 1 the tutorial panel 10 is added while "UIcheck" is 0 to 5, so for six runs.
        // hideTutorial increments that count.
        if (currentlevel == 1 && uicheck <= 5)
        {
            tempObj = new int[] { 5, 9, 10,13};
            SetActiveItem(tempObj);
            tutorial();
            lastUi = 3;
        }
        else
        {
            tempObj = new int[] { 9, 5,13};
            SetActiveItem(tempObj);
            lastUi = 9;
        }
       
        miniMap.enabled = true;

        // The animals were spawned inactive in loadCar and are enabled, with their minimap
        // markers, only now. The loop bound skips the empty last slot.
        for (int i = 0; i < parkingArea.Length - 1; i++)
        {
            parkingArea[i].SetActive(true);
            parkingArea[i].GetComponent<bl_MiniMapItem>().enabled = true;
        }

        // Marks setup as done so Update's Escape handling can run.
        sceneLoaded = true;
        Ad.RequestInterstitial();
    }

    #endregion 
    //After all components are loaded

    #region updateStatus
    //update all  the Text  varibles
    public void updateStatus()
    {
        // Coins come from PlayerPrefs rather than totalCoin, so spending in getMoreLife shows up
        // as well.
        Coin_txt.text = PlayerPrefs.GetInt("Coin").ToString();
        parking_txt.text = "Animal Left : " + ParkingAreaLeft;
        Distance_Text.text = "LEVEL : " + currentlevel;

        healthSlider.GetComponent<Slider>().value = life;
    }

    #endregion
    //update all  the Text  varibles


    #region Tutorial control
    public void tutorial()
    {
        if (currentlevel > 1)
            return;

       
    }

    public void hideTutorial()
    {
        Debug.Log("hideTut");
        // Counting each dismissal is what ends the level-1 tutorial check in Initializ.
        PlayerPrefs.SetInt("UIcheck", PlayerPrefs.GetInt("UIcheck") + 1);
        tempObj = new int[] { 9, 5, 13 };
        SetActiveItem(tempObj);
        lastUi = 9;
    }
    #endregion 
    //Tutorial control

    public void hideMiniMap()
    {
        if (MiniMap.activeSelf)
        {
            MiniMap.SetActive(false);
            miniMapButton.transform.GetChild(0).GetComponent<Text>().text = "+";
        }
        else
        {
            MiniMap.SetActive(true);
            miniMapButton.transform.GetChild(0).GetComponent<Text>().text = "-";
            // Re-enables the marker of the next animal, indexed by totalParked as counted in
            // enemyDown.
            parkingArea[totalParked].GetComponent<bl_MiniMapItem>().enabled = true;
        }
    }

    #region Collect coin
    //collect coin to increase total Coin in Player pref varibles
    public void coinCollect()
    {
        // Each call adds 500 to this run's totalCoin, which showScore displays, and 500 to the
        // saved "Coin" balance.
        totalCoin = totalCoin + 500;
        int value = PlayerPrefs.GetInt("Coin") + 500;
        PlayerPrefs.SetInt("Coin", value);
        updateStatus();
    }

    #endregion 
    //collect coin to increase total Coin in Player pref varibles



    public void arrowDistance(int i)
    {
        // CarNumber is 1-based, so the table row is CarNumber - 1, and i picks the offset within
        // that car's list.
        arrow.transform.localPosition = trollyData.arrowDistance[CarNumber-1][i];
    }

    public void resetPostion()
    {
        // An x of exactly 0 counts as no saved position, so the player returns to the first point
        // of the level path.
        if (newPostion.x == 0)
        {
            PlayerVehicle.transform.rotation = _EnemyPosition.transform.GetChild(trollyData.levelPath[trollyData.levelToLoad[currentlevel-1] - 1][0]).transform.rotation;
            PlayerVehicle.transform.position = _EnemyPosition.transform.GetChild(trollyData.levelPath[trollyData.levelToLoad[currentlevel-1] - 1][0]).transform.position;
        }
        else
        {
            PlayerVehicle.transform.eulerAngles = newRotaion;
            PlayerVehicle.transform.position = newPostion;
        }
        // Zeroes velocity so the vehicle carries no momentum into the reset.
        PlayerVehicle.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
    }
    #region Loading Car and Associated Attributes 
    //load player car and associated attributes 
    public void loadCar()
    {
        // levelToUnlock is the next level the chosen car may unlock, one past its saved count.
        // LeveComplete compares it with currentlevel to decide whether to advance progress.
        CarNumber = PlayerPrefs.GetInt("car");

        // A car number outside 1 to 3 leaves levelToUnlock at 0, so LeveComplete never advances
        // progress for it.
        if (CarNumber == 1)
            levelToUnlock = PlayerPrefs.GetInt("Car1Level")+1;
        else if (CarNumber == 2)
            levelToUnlock = PlayerPrefs.GetInt("Car2Level")+1;
        else if (CarNumber == 3)
            levelToUnlock = PlayerPrefs.GetInt("Car3Level") + 1;

        // currentlevel is 1-based, and levelToLoad[currentlevel - 1] gives a 1-based layout
        // number, hence the second - 1 on every TrollyManagement lookup. For example, level 3
        // whose entry is 7 reads row 6.
        currentlevel = PlayerPrefs.GetInt("CurrentLevel");



        //loadLevelProps
        Instantiate(levelProps[trollyData.propsPosition[(trollyData.levelToLoad[currentlevel - 1]) - 1][0]], levelPropsPostion.transform.position, levelPropsPostion.transform.rotation);

        PlayerVehicle = Instantiate(Players[CarNumber - 1], transform.position, transform.rotation) as GameObject;
        // This object becomes a child of the spawned vehicle and moves with it.
        transform.parent = PlayerVehicle.transform;

        PlayerPrefs.SetString("carName", PlayerVehicle.name);
        GameStart = true;
        // ParkingTrigger reads the player car through this static.
        ParkingTrigger.PlayerCar = PlayerVehicle;

        // Holds one slot per spawn marker.
        usedPositions = new int[_EnemyPosition.transform.childCount];

        // The position markers are hidden, and 100 fills usedPositions as a value that _RandomNumber
        // will not treat as a match, assuming there are fewer than 100 children.
        for (int i = 0; i < _EnemyPosition.transform.childCount; i++)
        {
            usedPositions[i] = 100;
            _EnemyPosition.transform.GetChild(i).GetComponent<Renderer>().enabled = false;
        }

       // Sized to the path length, which is one more than the number of animals.
       parkingArea = new GameObject[(trollyData.levelPath[(trollyData.levelToLoad[currentlevel - 1]) - 1].Length)];
        
        for (int i = 0; i < (trollyData.levelPath[(trollyData.levelToLoad[currentlevel - 1]) - 1].Length); i++)
        {
           
            if (playerPlaced == false)
            {
                playerPlaced = true;
                PlayerVehicle.transform.rotation = _EnemyPosition.transform.GetChild(trollyData.levelPath[(trollyData.levelToLoad[currentlevel - 1]) - 1][i]).transform.rotation;
                PlayerVehicle.transform.position = _EnemyPosition.transform.GetChild(trollyData.levelPath[(trollyData.levelToLoad[currentlevel - 1]) - 1][i]).transform.position;
            }
            else
            {
                // Every path point after the first spawns the animal type from levelAnimalType at
                // the same index, posed like that marker.
                GameObject enemyAnimal = Instantiate(Enemy_[(trollyData.levelAnimalType[(trollyData.levelToLoad[currentlevel - 1]) - 1][i])], _EnemyPosition.transform.GetChild(trollyData.levelPath[(trollyData.levelToLoad[currentlevel - 1]) - 1][i]).transform.position, _EnemyPosition.transform.GetChild(trollyData.levelPath[(trollyData.levelToLoad[currentlevel - 1]) - 1][i]).transform.rotation) as GameObject;
                
                enemyAnimal.transform.parent = EnemyContainer.transform;
                // Spawned inactive, and Initializ activates them after the load delay.
                enemyAnimal.SetActive(false);
                // parkingAreaAdded packs the animals from slot 0, even though their path indices
                // start at 1.
                parkingArea[parkingAreaAdded] = enemyAnimal;
                parkingAreaAdded++;
                enemyAnimal.GetComponent<AIAnimal>().waypointsNumber = trollyData.animalwaypoints[(trollyData.levelToLoad[currentlevel - 1]) - 1][i];

            }
        }
    }
    /// <summary>
    /// Picks a spawn index that is not yet in usedPositions and does not exceed this level's
    /// playerPostion limit. It retries by recursion, so if no index qualifies it never returns.
    /// </summary>
    void _RandomNumber()
    {
        randomNumber = Random.Range(0, _EnemyPosition.transform.childCount);

        oldValue = new int[usedPositions.Length];

        positionFree = true;

        for (int i = 0; i < usedPositions.Length; i++)
        {
            oldValue[i] = usedPositions[i];
            // On level 1 the limit is playerPostion[0], which is 0, so only marker 0 can pass.
            if (randomNumber == usedPositions[i] || randomNumber > playerPostion[currentlevel-1])
            {
                positionFree = false;
            }
        }
        if (positionFree)
        {
            // Accepted picks fill usedPositions in order.
            usedPositions[nextValue] = randomNumber;
            nextValue++;
        }
        else
        {
            _RandomNumber();
        }
    }

    #endregion
    //load player car and associated attributes

    #region Loading Game Assets and Target on player ref
    //load Game Assets and Target on player ref
    public void loadGameAssets()
    {
        // Hands the level and the time limit to the static timer.
        timer.currentLevel = currentlevel;
        float timeLimit;
        if(gametype== GameType.Alpha)
        {
            timeLimit = 0;
        }
        else
        {
            // Rows are 0-based car numbers and columns are the 0-based layout from levelToLoad.
            // Beta time is the base limit plus the extra time.
            timeLimit = trollyData.levelTimer[CarNumber - 1, (trollyData.levelToLoad[currentlevel - 1]) - 1] + trollyData.extraTime[CarNumber - 1, (trollyData.levelToLoad[currentlevel - 1]) - 1];
        }
            timer.timeLeft = timeLimit;
        // Every level starts at 100 life, and collisioneffect subtracts from that.
        life = 100;
        // GameObject.Find only finds active objects with exactly these names, and updateStatus
        // below depends on these fields.
        fps = GameObject.Find("FPS").GetComponent<Text>();
        fps.gameObject.SetActive(true);
        parking_txt = GameObject.Find("parking_txt").GetComponent<Text>();
        Coin_txt = GameObject.Find("coin_txt").GetComponent<Text>();
        Distance_Text = GameObject.Find("Distance_mesh").GetComponent<Text>();
        Distance_Text.resizeTextForBestFit = true;
        Distance_Text.horizontalOverflow = HorizontalWrapMode.Overflow;

        updateStatus();
    }
   

    #endregion
    //load Game Asstes and Target on player ref

    #region UI-Buttons
    //Buttons funtion
    public void warning_cancel()
    {
        Time.timeScale = 1;
        RandomAd.AdLoaded = false;
        // From the play panels (lastUi 9) the full set 9, 5 and 13 returns. Otherwise only the
        // last panel is shown again.
        if (lastUi == 9)
        {
            tempObj = new int[] { 9, 5,13 };
            SetActiveItem(tempObj);
        }
        else
        {
            tempObj = new int[] { lastUi };
            SetActiveItem(tempObj);
        }
    }
    public void Quit_app()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("LevelSelection");
    }

    #endregion
    //UI-Buttons

    public void enemyDown()
    {
        // Each downed animal counts once toward both the remaining and parked totals and pays 500
        // coins.
        ParkingAreaLeft--;
        totalParked++;
        coinCollect();
        // The last animal ends the level, and LeveComplete checks the count and GameStart again.
        if (ParkingAreaLeft == 0)
        {
            LeveComplete();
        }
    }

    #region collison

    //check collison and if it is go to loststate
    public IEnumerator collisioneffect(float damage)
    {
        if (life > 0)
        {
            // Damage is cast to int, which drops fractions: 12.9 takes off 12. The clamp below
            // keeps life at 0 or above.
            life -= (int)damage;
        }

        if (life < 0)
        {
            life = 0;
        }
        updateStatus();
        // At zero life, the buy-life panel 11 appears only with at least 100 saved coins, which
        // matches the price in getMoreLife. Otherwise the level fails.
        if ((life ) <= 0 && PlayerPrefs.GetInt("Coin") >= 100)
        {
            tempObj = new int[] { 11 };
            SetActiveItem(tempObj);
            lastUi = 11;
        }else if((life) <= 0)
        {
            levelFailed();
        }
        yield return new WaitForSeconds(1.5f);
    }

    public void getMoreLife()
    {
        // Ignored once the level has ended or while the failed panel 1 is showing.
        if (!GameStart || lastUi == 1)
        {
            return;
        }
        // Time is frozen while the purchase is applied and resumes in both branches.
        Time.timeScale = 0;
        PlayerVehicle.GetComponent<Rigidbody>().drag = 0.05f;
        if (PlayerPrefs.GetInt("Coin") >= 100)
        {
            // At 0 life with 150 coins, life becomes 20 and the balance 50.
            life += 20;
            PlayerPrefs.SetInt( "Coin",PlayerPrefs.GetInt("Coin") - 100);
            tempObj = new int[] { 9, 5,13 };
            SetActiveItem(tempObj);
            lastUi = 5;
            Time.timeScale = 1;
            updateStatus();

        }
        else
        {
            Time.timeScale = 1;
            levelFailed();
        }

    }

    public void cancelMoreLife()
    {
        levelFailed();
    }

    public void getMoreTimePanel()
    {
        // The more-time offer, panel 12, appears only when a rewarded video is ready. Otherwise
        // time simply runs out.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            tempObj = new int[] { 12 };
            SetActiveItem(tempObj);
            lastUi = 12;
            // Time stays frozen until a finished ad in HandleShowResult or cancelMoreTime resumes
            // it.
            Time.timeScale = 0;
        }
        else
        {
            Timeup();
        }
    }

    public void getMoreTime()
    {
        if (!GameStart)
        {
            return;
        }
        ShowRewardedAd();
    }

    public void cancelMoreTime()
    {
        Time.timeScale = 1;
        Timeup();
    }

    #endregion
    //check collison and if it is go to loststate

    #region UIhandlerFunction
    //Actual funtion to set The UI active or De-active

    //input as a list of integer
    public void SetActiveItem(int[] indices)
    {
        // Every panel is turned off, then the panels whose index appears in indices are turned on.
        // Indices outside the array are ignored, and null entries are skipped. Passing 9, 5 and 13
        // leaves exactly those three active.
        for (int i = 0; i < UI.Length; i++)
        {
            if (UI[i])
                UI[i].SetActive(false);
            for (int j = 0; j < indices.Length; j++)
                if ((indices[j] == i) && (UI[i]))
                    UI[i].SetActive(true);
        }
    }

    public void DeleteUnusedItem(GameObject[] obj, int carN)
    {
        // Destroys every object except the one at position carN. A carN out of range destroys them
        // all.
        int index = 0;

        foreach (GameObject o in obj)
        {
            if (index == carN)
            {
                index++;
                continue;
            }
            Destroy(o);
            index++;
        }
    }

    #endregion

    #region Pause Resume and Windup
    /// <summary>
    /// functions for buttons
    /// pause , resume , next , retry , level , menu
    /// </summary>

    public void Pause()
    {
        Ad.ShowInterstitial();
        RandomAd.AdLoaded = false;
        Debug.Log("Pause");
        // Time stops behind the pause panel, and the animals' audio is muted.
        Time.timeScale = 0;
        tempObj = new int[] { 3 };
        SetActiveItem(tempObj);

        lastUi = 3;
        // Same bound as Initializ, which skips the empty last slot. Resume re-enables this audio.
        for (int i = 0; i < parkingArea.Length - 1; i++)
        {
            parkingArea[i].GetComponent<AudioSource>().enabled = false;
        }
    }
   
    public void Resume()
    {
        Time.timeScale = 1;
        tempObj = new int[] { 9, 5,13 };
        SetActiveItem(tempObj);
        lastUi = 9;
        for (int i = 0; i < parkingArea.Length - 1; i++)
        {
            parkingArea[i].GetComponent<AudioSource>().enabled = true;
        }
        Ad.RequestInterstitial();
    }

    public void Next()
    {
        Debug.Log("Next");
        // Advances the saved level and reloads this scene, where loadCar reads it back.
        PlayerPrefs.SetInt("CurrentLevel",currentlevel+1);
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void Retry()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevelName);
        Debug.Log("Retry");
    }

    public void Level()
    {
        Debug.Log("Level");
        Time.timeScale = 1;
        // "UINumber" is read by Flying_Camera's Start to choose its canvas and mount. Level stores
        // 2 and Menu stores 0.
        PlayerPrefs.SetInt("UINumber",2 );
        Application.LoadLevel("MainMenu");
    }
    public void Menu()
    {
        Debug.Log("Menu");
        Time.timeScale = 1;
        PlayerPrefs.SetInt("UINumber", 0);
        Application.LoadLevel("MainMenu");
    }

    #endregion 
    //Pause Resume and Windup

    #region levelFailed
    public void LeveComplete()
    {
        // With both guards, a second call, or a call after failure or timeout, does nothing.
        if (ParkingAreaLeft != 0)
        {
            return;
        }
        if (!GameStart)
        {
            return;
        }
        GameStart = false;
        // Heavy drag brings the vehicle to a stop.
        PlayerVehicle.GetComponent<Rigidbody>().drag = 5;

        // Saved progress rises only when the newest unlocked level is beaten, so replaying an old
        // level changes nothing.
        if (levelToUnlock == currentlevel && currentlevel < 20)
        {
            // Car 2 with "Car2Level" 4 has levelToUnlock 5, so beating level 5 saves 5. The final
            // else covers any car number other than 1 or 2.
            if (CarNumber == 1)
            {
                int levelUped = PlayerPrefs.GetInt("Car1Level");
                PlayerPrefs.SetInt("Car1Level", levelUped + 1);
            }
            else if (CarNumber == 2)
            {
                int levelUped = PlayerPrefs.GetInt("Car2Level");
                PlayerPrefs.SetInt("Car2Level", levelUped + 1);
            }
            else
            {
                int levelUped = PlayerPrefs.GetInt("Car3Level");
                PlayerPrefs.SetInt("Car3Level", levelUped + 1);
            }
        }


        // Level 20 is the last one. It shows panel 2 instead of the level-complete panel 0, and
        // the progress save above skips it.
        if (currentlevel == 20)
        {
            //all level completed
            tempObj = new int[] { 2 };
            SetActiveItem(tempObj);
            lastUi = 2;
        }
        else
        {
            tempObj = new int[] { 0 };
            SetActiveItem(tempObj);
            lastUi = 0;
        }

        // A win uses mode 1, which adds life and remaining time to the score.
        saveScore(1);
        Ad.ShowInterstitial();
    }
    /// <summary>
    /// Marker index used by checkPostion, starting at 0.
    /// </summary>
    int postionNumber;
    public IEnumerator checkPostion()
    {
        // Every 5 seconds, moves the animal in slot 1 to the next spawn marker, and stops after
        // the last marker.
        yield return new WaitForSeconds(5f);
        if (postionNumber < _EnemyPosition.transform.childCount)
        {
            parkingArea[1].transform.position = _EnemyPosition.transform.GetChild(postionNumber).transform.position;
            parkingArea[1].transform.rotation = _EnemyPosition.transform.GetChild(postionNumber).transform.rotation;
            postionNumber++;
            StartCoroutine(checkPostion());
        }
    }

    public void Timeup()
    {
        // As in levelFailed and LeveComplete, the GameStart guard lets only one of them end the
        // level.
        if (!GameStart) { return; }
        GameStart = false;
        tempObj = new int[] { 4 };
        lastUi = 4;
        SetActiveItem(tempObj);
        saveScore(2);
        Ad.ShowInterstitial();
    }

    public void levelFailed()
    {

        if (!GameStart) { return; }
        GameStart = false;
        tempObj = new int[] { 1 };

        lastUi = 1;
        SetActiveItem(tempObj);
        saveScore(2);
        Ad.ShowInterstitial();
    }

    #endregion
    public void saveScore(int gameState)
    {
        if (gameState == 1)
        {
            // A win with 4 animals, 60 life and 25.7 seconds left scores 4000 + 600 + 250 = 4850.
            levelscore = (totalParked * 1000) + (life * 10) + ((int)timer.timeLeft * 10);
        }
        else if (gameState == 2)
        {
            // A loss scores only the parked animals. Any other gameState keeps the previous
            // levelscore.
            levelscore = (totalParked * 1000);
        }

        int totalscore = PlayerPrefs.GetInt("TotalScore") + levelscore;
        Text score = GameObject.Find("score_txt").GetComponent<Text>();
        score.text = "Score : " + (levelscore).ToString();
        PlayerPrefs.SetInt("TotalScore", totalscore);
        PlayerVehicle.GetComponent<Rigidbody>().drag = 5;
        // isKinematic stops physics from moving the vehicle once the level is over.
        PlayerVehicle.GetComponent<Rigidbody>().isKinematic = true;
        StartCoroutine(showScore());
    }

    public IEnumerator showScore()
    {

        Text score = GameObject.Find("score_txt").GetComponent<Text>();
        score.text = "Score : " + levelscore.ToString();
        yield return new WaitForSeconds(1);
        score.text = "Time : " + ((int)timer.timeLeft).ToString();
        yield return new WaitForSeconds(1);
        score.text = "Coin : " + (totalCoin).ToString();
        yield return new WaitForSeconds(1);
        // Restarts itself, cycling score, time and coins each second for as long as the object
        // lives.
        StartCoroutine(showScore());
    }

    public void AD1()
    {
        // RandomAd.AdNumber from 0 to 7 picks one store page to open, and any other value opens
        // nothing.
        if(RandomAd.AdNumber == 0)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.cityhelicoptersimulatorgame");
        }
        else if (RandomAd.AdNumber == 1)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightflypilotsimulator&hl=en");
        }
        else if (RandomAd.AdNumber == 2)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightflysim");
        }
        else if (RandomAd.AdNumber == 3)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightsimulator&hl=en");
        }
        else if (RandomAd.AdNumber == 4)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.forageharvestersimulator");
        }
        else if (RandomAd.AdNumber == 5)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.hillClimbdirttrucker");
        }
        else if (RandomAd.AdNumber == 6)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.planeparkingsimulator");
        }
        else if (RandomAd.AdNumber == 7)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.trainsimulatordrive");
        }
    }


    public void ShowRewardedAd()
    {
        // With no video ready, the player gets no extra time and the level times out.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // HandleShowResult runs when the ad closes.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            Timeup();
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // A finished ad rewards whichever ran out: 40 more seconds if the timer is at or
                // below zero, otherwise life set to 40.
                if(timer.timeLeft <= 0)
                {
                    timer.timeLeft += 40;
                }
                else
                {
                    life = 40;
                    Debug.Log(life);
                }
                updateStatus();
                tempObj = new int[] { 9, 5,13 };
                SetActiveItem(tempObj);
                lastUi = 5;
                // Resumes play. Skipped or failed ads leave the current panel and timeScale
                // unchanged.
                Time.timeScale = 1;
                GetComponent<LionControll>().MoveEnd();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
