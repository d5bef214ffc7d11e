/*
 * Runs a character selection screen that sets linear fog, shows the coin count saved in
 * PlayerPrefs and lets the player cycle through characters 0 to 2. Each step starts a 40-frame
 * turn of bg. Selecting a character opens a window if it is owned, or buys it with coins. A
 * one-time bomb purchase and scene-changing coroutines are also here. Once subWindow is set, it
 * blocks going back, turning and selecting.
 */
using UnityEngine;
using System.Collections;

public class selectDirector : MonoBehaviour {

	public Transform bg;
	public GameObject keyObj;
	public GameObject pointObjA;
	public GameObject pointObjB;
	public GameObject pointObjC;
	public UILabel priceObj;
	public UILabel coinObj;
	public GameObject windowObj;
	public GameObject fadeObj;
	public GameObject seBuy;
	public GameObject boumbEnableObj;
	public GameObject boumbDisableObj;
	
	public Color fogColor;
	public float fogStart;
	public float fogEnd;
	
	private bool flugLeft = false;
	private bool flugRight = false;
	/// <summary>
	/// Counts frames in the current turn: 40 steps of 3 degrees turn bg 120 degrees, one third of a
	/// circle per character.
	/// </summary>
	private int countY = 0;
	
	private int charaNow = 0;
	
	private bool subWindow = false;
	
	public void Awake () {
		
		RenderSettings.fog = true;
		RenderSettings.fogMode = FogMode.Linear;
		RenderSettings.fogColor = fogColor;
		RenderSettings.fogStartDistance = fogStart;
		RenderSettings.fogEndDistance = fogEnd;
	}
	
	public void Start () {
		Application.targetFrameRate = 60;
		coinObj.text = PlayerPrefs.GetInt("coin",0).ToString();
		
		// The enabled bomb button is shown only if the bomb key is 1 and more than 1000 coins are
		// stored; otherwise the disabled one is shown.
		if( 1 == PlayerPrefs.GetInt("bomb",0) && 1000 < PlayerPrefs.GetInt("coin")){
			boumbDisableObj.active = false;
		}else{
			boumbEnableObj.active = false;
		}
	}
	
	public void Update () {
		// Both directions share countY, and a turn stops when it reaches 40.
		if(flugLeft){
			if(countY == 40){
				flugLeft = false;
			}else{
				bg.Rotate(0,-3,0);
				countY++;
			}
		}
		if(flugRight){
			if(countY == 40){
				flugRight = false;
			}else{
				bg.Rotate(0,3,0);
				countY++;
			}
		}
		if(Input.GetKey(KeyCode.Escape))Application.Quit();
	}
	
	public IEnumerator goBack () {
		// Ignored while the sub-window is open; otherwise it fades, waits one second, then loads
		// the title scene.
		if(!subWindow){
			fadeObj.animation.Play ();
			yield return new WaitForSeconds (1f);
			Application.LoadLevel("title");
		}
	}
	
	public IEnumerator goGame () {
		yield return new WaitForSeconds (0.5f);
		// tutorialDirector reads these keys and loads the stored "next" scene additively.
		PlayerPrefs.SetInt("charaNow",charaNow);
		PlayerPrefs.SetString("next","game");
		Application.LoadLevel("tutorial");
	}
	
	
	public void goLeft () {
		// Refused while a turn runs, so countY is never reset mid-turn.
		if(!subWindow && !flugLeft && !flugRight){
			countY = 0;
			flugLeft = true;
			charaNow --;
			// Wraps below zero, so index 0 goes to 2.
			if(-1 == charaNow)charaNow = 2;
			SetUi(charaNow);
		}
	}
	
	public void goRight () {
		if(!subWindow && !flugLeft && !flugRight){
			countY = 0;
			flugRight = true;
			charaNow ++;
			if(3 == charaNow)charaNow = 0;
			SetUi(charaNow);
		}
	}
	
	public void goSelect () {
		if(!subWindow){
			// Character 0 always opens the window. Characters 1 and 2 open it once owned;
			// otherwise they are bought only if coins strictly exceed the price, so exactly 5000
			// coins cannot buy red.
			if(charaNow == 0){
				subWindow = true;
				windowObj.animation.Play();
			}
			else if(1 == charaNow){
				if(1 == PlayerPrefs.GetInt("red")){
					subWindow = true;
					windowObj.animation.Play();
				}else if( 5000 < PlayerPrefs.GetInt("coin") ){
					seBuy.audio.Play();
					PlayerPrefs.SetInt("red",1);
					PlayerPrefs.SetInt("coin",PlayerPrefs.GetInt("coin") - 5000);
					// Refreshes the price, lock and coin labels; the window opens on the next
					// select.
					SetUi(charaNow);
				}
			}else if(2 == charaNow){
				if(1 == PlayerPrefs.GetInt("black")){
					subWindow = true;
					windowObj.animation.Play();
				}else if( 10000 < PlayerPrefs.GetInt("coin") ){
					seBuy.audio.Play();
					PlayerPrefs.SetInt("black",1);
					PlayerPrefs.SetInt("coin",PlayerPrefs.GetInt("coin") - 10000);
					SetUi(charaNow);
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the price label, the lock marker and which point object is shown for chara. Owned
	/// characters show 0000. Any index outside 0 to 2 updates only the coin label.
	/// </summary>
	public void SetUi (int chara) {
		if(chara == 0){
			priceObj.text = "0000";
			keyObj.active = false;
			pointObjA.active = true;
			pointObjB.active = false;
			pointObjC.active = false;
		}
		else if(1 == chara){
			if(1 == PlayerPrefs.GetInt("red")){
				priceObj.text = "0000";
				keyObj.active = false;
			}else{
				priceObj.text = "5000";
				keyObj.active = true;
			}
			pointObjA.active = false;
			pointObjB.active = true;
			pointObjC.active = false;
		}
		else if(2 == chara){
			if(1 == PlayerPrefs.GetInt("black")){
				priceObj.text = "0000";
				keyObj.active = false;
			}else{
				priceObj.text = "10000";
				keyObj.active = true;
			}
			pointObjA.active = false;
			pointObjB.active = false;
			pointObjC.active = true;
		}
		
		coinObj.text = PlayerPrefs.GetInt("coin").ToString();
	}
	
	public void BuyBomb () {
		// Uses the same test as Start. Buying sets the bomb key to 0, so afterwards the disabled
		// button is shown and further purchases are refused.
		if( 1 == PlayerPrefs.GetInt("bomb",0) && 1000 < PlayerPrefs.GetInt("coin") ){
			seBuy.audio.Play();
			PlayerPrefs.SetInt("bomb",0);
			PlayerPrefs.SetInt("coin",PlayerPrefs.GetInt("coin") - 1000);
			boumbDisableObj.active = true;
			boumbEnableObj.active = false;
			coinObj.text = PlayerPrefs.GetInt("coin").ToString();
		}
	}
}
