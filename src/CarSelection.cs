/*
 * Runs the vehicle picker screen. carNumber, from 1 to 3, chooses the shown sprite, the spec bar
 * targets and the lock or buy state, and ownership and coins are kept in PlayerPrefs. Start reads
 * the coin balance and the "car1" to "car3" flags, then calls checkLockIcon, which redraws the
 * screen for the current selection. Every navigation, selection and purchase call ends in
 * checkLockIcon. Update eases the spec bars every frame. Buy_bttn spends coins and sets the
 * matching flag, and Drive_bttn saves "car" only for an owned vehicle.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour
{		 
		public GameObject _Camera ;
		public float smooth;
		public static string player_car;
		public static int carNumber;
		public Text TotalCoin;
		public Text insufficient;
		public Image[] lockIcon;
		public Button buy;
		public GameObject[] CostText;
		public GameObject[] BuyText;
		private Vector3 newPosition;
		private Button prevButton;
		private Button nextButton;
		private Button carButton3;
		private int totalCoins;
		public Sprite[] car;
		public Image car_;
		public GameObject storePanel;
		/// <summary>
		/// Ownership flags indexed by carNumber, so slot 0 is never read. loadGameData overwrites
		/// slots 1 to 3 from PlayerPrefs, and 1 means owned.
		/// </summary>
		private int[] iconOnOff = { 0,1, 1, 1};
		/// <summary>
		/// Prices indexed by carNumber: vehicle 1 is free, vehicle 2 costs 20000 and vehicle 3
		/// costs 40000.
		/// </summary>
		private int[] price = { 0,0 ,20000, 40000 };
        public Image[] specs;
		/// <summary>
		/// One row per vehicle, read as carNumber - 1, and one column per spec bar. Each value is
		/// the target sizeDelta.x for that bar, so specs can have at most four entries.
		/// </summary>
		public int[,] specsSize = new int[,]{
			{-50 , -60 , -80 , -60 },
			{-40 , -50 , -70 , -30 },
			{-35 , -30 , -50 , -10}

		};

		void Awake ()
		{
	 	}
		void Start ()
		{
		totalCoins = PlayerPrefs.GetInt ("Coin");
		loadGameData ();
		TotalCoin.text = totalCoins + "";
		prevButton = GameObject.Find ("Prev").GetComponent<Button> ();
		nextButton = GameObject.Find ("Next").GetComponent<Button> ();
		
		// The screen always opens on the first vehicle, whatever "car" holds.
		carNumber = 1;
 
			checkLockIcon ();


		// A saved value of 0 means sound is on, so a paused listener is resumed. Any other value
		// leaves the pause state as it is.
		if (PlayerPrefs.GetInt ("soundOnOff") == 0) {
			if (AudioListener.pause)
				AudioListener.pause = false;
				
			}
			
		}
		void Update ()
		{

			changeStat ();
			}
		void loadGameData(){
			// A key that was never set reads as 0, so that vehicle counts as locked.
			int car1 = PlayerPrefs.GetInt ("car1");
			int car2 = PlayerPrefs.GetInt ("car2");
			int car3 = PlayerPrefs.GetInt ("car3");

			iconOnOff [1] = car1;
			iconOnOff [2] = car2;
			iconOnOff [3] = car3;

		}
		void changeStat(){
			// Each spec bar's width eases toward the shown lion's row of specsSize.
			for (int i = 0; i < specs.Length; i++) {
				RectTransform bar = specs [i].rectTransform ();
				// Each frame the bar closes a fraction smooth * deltaTime of its remaining gap.
				// With smooth 5 at 60 fps that is about 8% per frame.
				bar.sizeDelta = new Vector2 (Mathf.Lerp (bar.sizeDelta.x, specsSize [carNumber - 1, i], smooth * Time.deltaTime), bar.sizeDelta.y);
			}
		}
		public void left_bttn ()
		{
				
				// Keeps carNumber at 1 or above. The upper bound of 3 is kept by right_bttn.
				if (carNumber > 1) {
						carNumber--;
						checkLockIcon ();
				}
		}
		public void right_bttn ()
		{
				if (carNumber < 3) {
						carNumber++;
						checkLockIcon ();
				}
		}
		public void store ()
		{
				
		}
		/// <summary>
		/// number must be 1 to 3; it indexes iconOnOff and price.
		/// </summary>
		public void busselection (int number)
		{
				 
				carNumber = number;
				checkLockIcon ();
		}
	public void Drive_bttn ()
	{
		// An unowned selection writes nothing, so the previously saved "car" stays in effect.
		if (carNumber == 1 && iconOnOff [carNumber] == 1) {
			PlayerPrefs.SetInt ("car", 1);
		}
		if (carNumber == 2 && iconOnOff [carNumber] == 1) {
			PlayerPrefs.SetInt ("car", 2);
		}
		if (carNumber == 3 && iconOnOff [carNumber] == 1) {
			PlayerPrefs.SetInt ("car", 3);
			}
	}
		public void Buy_bttn(){

			// With 25000 coins on vehicle 2, 5000 remain and "car2" becomes 1. Too few coins opens
			// storePanel instead.
			if (totalCoins >= price [carNumber] ) {
			
				totalCoins -= price [carNumber];
						PlayerPrefs.SetInt ("Coin", totalCoins);
						if (carNumber == 1) {
								PlayerPrefs.SetInt ("car1", 1);
						}
						if (carNumber == 2) {
								PlayerPrefs.SetInt ("car2", 1);
						}
						if (carNumber == 3) {
								PlayerPrefs.SetInt ("car3", 1);
				}

						// checkLockIcon reloads the flags from PlayerPrefs, so the lock and buy
						// controls for the new purchase disappear.
						checkLockIcon ();
						TotalCoin.text = totalCoins + "";
				} else {
					storePanel.SetActive (true);
				}
		}
		public void Select_bttn(){
			Debug.Log ("Select_bttn");
		}
		public void Back_bttn ()
		{
				Application.LoadLevel ("MainMenu");
		}
		public void checkLockIcon ()
		{
				if (carNumber == 1) {
						prevButton.interactable = false;
				} else {
						prevButton.interactable = true;
				}
				
				if (carNumber == 3) {
						nextButton.interactable = false;
				} else {
						nextButton.interactable = true;
				}

			// The sprite index is carNumber - 1. Any value other than 1 or 2 shows car[2].
			if (carNumber == 1) 
				car_.GetComponent<Image> ().sprite = car [0];
			else if (carNumber == 2) {
				car_.GetComponent<Image> ().sprite = car [1];
				} else {
					car_.GetComponent<Image> ().sprite = car [2];
				}
						
						
		// Any open store panel closes whenever the selection changes.
		storePanel.SetActive (false); 
		loadGameData();
				// Only the first entry of lockIcon, BuyText and CostText is used. Their parent
				// objects are toggled so the price and buy labels appear only for locked vehicles.
				if (iconOnOff [carNumber] == 1)  { 
						lockIcon [0].enabled = false; 
						buy.interactable = false;
						BuyText [0].transform.parent.transform.gameObject.SetActive (false);
						CostText [0].transform.parent.transform.gameObject.SetActive (false);
				} else {
						CostText [0].transform.parent.transform.gameObject.SetActive (true);
						CostText [0].GetComponent<Text> ().text = price [carNumber] + "";
						lockIcon [0].enabled = true;
						buy.interactable = true;   
						BuyText [0].transform.parent.transform.gameObject.SetActive (true);
				}
		}
		public void ResetGame ()
		{
				// Reruns Start so the coins, flags and screen are read again from PlayerPrefs, for
				// example after they have been cleared.
				Start ();
		}
}
