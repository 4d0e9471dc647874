/*
 * Runs one room of a typing game. Word tiles from the room's word list spawn on a timer, a key
 * that matches a tile's name locks that tile, and each correct key strips one letter until the
 * tile is destroyed. The key handlers, subString, pointPlus and stateCombo share lockObje,
 * objeString, scoreInt and the combo bar width, so a miss resets the multiplier and hits raise it.
 * Scores are kept in PlayerPrefs under scoreRoom plus the one-based room number, and vars must be
 * loaded before Start reads from it.
 */
using UnityEngine;
using UnityEngine.UI;


public class player : MonoBehaviour {
	//game vars
	public GameObject spawnObje;
	/// <summary>
	/// This is the tile being typed. While a tile carries the lock tag, the key handlers compare
	/// against objeString instead of searching by name.
	/// </summary>
	public GameObject lockObje;
	
	public GameObject background;
	public GameObject combo;

	public GameObject comboBack;
	public GameObject gameOverbackground;
	public GameObject gameMenu;
	public GameObject particle;
	public GameObject highScorePlus;

	/// <summary>
	/// spawnedObject checks whether keyboard[1] is active to decide if Turkish first letters stay
	/// as tile names.
	/// </summary>
	public GameObject[] keyboard;
	public GameObject[] spawnedObje;
	public GameObject[] lockedObject;

	/// <summary>
	/// While this is false, Update holds the timer above the room delay, so a word spawns on the
	/// first frame after it turns true.
	/// </summary>
	public bool  spawnSate;
	public bool  timeRoomState;
	public bool highScoreState;
	public int   random;
	public string letters;
	public string objeString;
	public string changeLetter;
	public string[] roomString;


	/// <summary>
	/// This is the zero-based room index used for arrays, while selectRoom keeps UI's one-based
	/// value: UI room 3 gives selectedRoom 2 and selectRoom 3.
	/// </summary>
	public int selectedRoom ;
	/// <summary>
	/// This is the index of the last spawned word; the spawn checks in Update reject a pick equal
	/// to it, so the same word does not come twice in a row.
	/// </summary>
	public int lastRandom;
	public int selectRoom;
	/// <summary>
	/// Points added per correct letter: 1 after a miss, raised to 2, 3 or 4 by stateCombo.
	/// </summary>
	public int scoreInt;

	public Text  score;
	public Text  comboText;
	public Text  highScorePlusText;
	
	public managerVars vars;
	

	public Canvas gameCanvas;
	public Sprite[] sprite;
	public Sprite[] comboSprite;
	public Color32[] randomColors;
	public Material[] roomMaterial;
	//timer vars
	public float timer;
	public float[] roomDelaySpawnSecond;
	void OnEnable () {
        // OnEnable runs before Start, so vars is ready when Start copies colors and splits words.
        vars = Resources.Load<managerVars>("managerVarsContainer");
  
    }
	void Start () {
		highScoreState = true;
		timeRoomState= true;
		roomDelaySpawnSecond = new float[]{1.6f,1.8f,1.9f,1.9f,2.9f,2.8f,3.3f,2.5f,2.1f,2.2f,1.2f,1.9f,3.4f,2.5f};
		spawnSate = true;
		timer = 0;
		scoreInt = 1;
		// Resets scoreRoom1 through scoreRoom14 to 0. The highScoreRoom keys are left alone, so
		// pointPlus compares the new run against the stored best.
		for(int i = 1;i < 15; i++){
		   PlayerPrefs.SetInt("scoreRoom"+i,0);
		}
	
		randomColors = vars.randomColor;
		
		selectedRoom = Camera.main.GetComponent<UI>().selectedRoom-1;
		selectRoom =Camera.main.GetComponent<UI>().selectedRoom;
		
		// Drops newlines and splits on the dash character, so "cat-\ndog" becomes cat and dog; the
		// stripped text is also written back into vars.
		vars.roomWords[selectedRoom].rooms = vars.roomWords[selectedRoom].rooms.Replace("\n",string.Empty);
		roomString = vars.roomWords[selectedRoom].rooms.Split("-"[0]);

		random =Random.Range(0,roomString.Length);

		backGround();
	}
	
	void Update () {
		spawnedObje = GameObject.FindGameObjectsWithTag("open");
		lockedObject = GameObject.FindGameObjectsWithTag("lock");

		if(spawnSate){
			timer += Time.deltaTime;
			
			// Once the timer passes the room delay, a random word is tried. A pick whose first
			// letter already names a tile, or that repeats the last index, is skipped; the timer
			// is not reset, so the next frame tries again.
			if (timer >= roomDelaySpawnSecond[selectedRoom]) {
				
				random =Random.Range(0,roomString.Length);
				letters = roomString[random].Substring(0,1);
				if(GameObject.Find(letters)==null && lastRandom != random){
					spawnedObject ();
					
					timer = 0;
				}
				
			}else if(spawnedObje.Length<=0 && lockedObject.Length <=0){
				random =Random.Range(0,roomString.Length);
				letters = roomString[random].Substring(0,1);
				if(GameObject.Find(letters)==null && lastRandom != random){
					spawnedObject ();
					
					timer = 0;
				}
				
			}
		}else{
			timer = roomDelaySpawnSecond[selectedRoom]+5;
		}

		if(timeRoomState){
			// Zero-based rooms 0, 1 and 10 also spawn a word right away, retrying each frame until
			// a pick passes the same checks.
			if(selectedRoom == 0 || selectedRoom ==10 || selectedRoom == 1 ){
				random =Random.Range(0,roomString.Length);
				letters = roomString[random].Substring(0,1);
				if(GameObject.Find(letters)==null && lastRandom != random){
					spawnedObject ();
					
					timeRoomState=false;
				}
			}
		}
	}
	/// <summary>
	/// With no locked tile, the key must equal a tile's name; that tile is then locked, marked,
	/// loses its first letter and scores. With a locked tile, the key must match the next letter of
	/// objeString. A miss plays the fail sound and resets the combo. One leading space is then
	/// removed, so the next key targets a letter.
	/// </summary>
	public void keyboardTr(string letter){
		if(!GameObject.FindWithTag("lock"))
		{
			if(GameObject.Find(letter)){
				lockObje = GameObject.Find(letter);
				lockObje.tag="lock";
			    objeString=lockObje.transform.GetChild(2).name;
				subString ();
				colorObje();
				pointPlus ();
			}else{
				faildSound();
				falseLetter ();
			}
			if(objeString.StartsWith(" ")) {
				subString();
			}
		}else{
			if(objeString.StartsWith (letter)){
				subString ();
				pointPlus();
				if(objeString.StartsWith(" ")){
					subString();
				}
			}
			else{
				faildSound();
				falseLetter ();
			}	
		}
				
				
	}
	/// <summary>
	/// Same flow as keyboardTr, but a plain key also accepts its Turkish letter: pressing S matches
	/// a tile named S or Ş, and the plain name wins when both exist.
	/// </summary>
	public void keyboardİng(string letter){
		switch(letter){
		case ("U"):changeLetter="Ü";break;
		case ("I"):changeLetter="İ";break;
		case ("O"):changeLetter="Ö";break;
		case ("C"):changeLetter="Ç";break;
		case ("S"):changeLetter="Ş";break;
		case ("G"):changeLetter="Ğ";break;
		default:changeLetter=letter;break;
		}

		if(!GameObject.FindWithTag("lock"))
		{
			if(GameObject.Find(letter) || GameObject.Find(changeLetter)){
				lockObje = GameObject.Find(letter) ? GameObject.Find(letter) : GameObject.Find(changeLetter);
				lockObje.tag="lock";
				objeString=lockObje.transform.GetChild(2).name;
				subString ();
				colorObje();
				pointPlus ();
			}else{
				faildSound();
				falseLetter ();
			}
			if(objeString.StartsWith(" ")) {
				subString();
			}
		}else{
			if(objeString.StartsWith (letter) || objeString.StartsWith (changeLetter)){
				subString ();
				pointPlus();
				if(objeString.StartsWith(" ")){
					subString();
				}
			}
			else{
				faildSound();
				falseLetter ();
			}	
		}
		
		
	}
	/// <summary>
	/// Same flow as keyboardTr, with exact matching of the key.
	/// </summary>
	public void keyboardEn(string letter){
		if(!GameObject.FindWithTag("lock"))
		{
			if(GameObject.Find(letter)){
				lockObje = GameObject.Find(letter);
				lockObje.tag="lock";
				objeString=lockObje.transform.GetChild(2).name;
				subString ();
				colorObje();
				pointPlus ();
			}else{
				faildSound();
				falseLetter ();
			}
			if(objeString.StartsWith(" ")) {
				subString();
			}
		}else{
			if(objeString.StartsWith (letter)){
				subString ();
				pointPlus();
				if(objeString.StartsWith(" ")){
					subString();
				}
			}
			else{
				faildSound();
				falseLetter ();
			}	
		}
		
		
	}
	
	public void spawnParticle(GameObject lockObje){
		GameObject particleObject = Instantiate(particle,new Vector3(lockObje.transform.position.x, lockObje.transform.position.y, -8), Quaternion.identity) as GameObject;
		Destroy(particleObject,5);
	}
	public void faildSound(){
		GetComponent<soundScirpts>().failedKeyDownSound();
	}
	/// <summary>
	/// On a miss, empties the combo bar, shows combo sprite 3 and drops the multiplier to 1. In
	/// one-based room 3, a single miss ends the game.
	/// </summary>
	public void falseLetter(){
		combo.GetComponent<RectTransform>().sizeDelta = new Vector2(0, combo.GetComponent<RectTransform>().sizeDelta.y);
		comboBack.GetComponent<Image>().sprite = comboSprite[3]; 
		comboText.text = string.Empty;
		scoreInt=1;

		if (selectRoom == 3){
			Camera.main.GetComponent<UI>().gameOver();
		}
	}
	public void colorObje(){		
		lockObje.transform.GetChild(0).gameObject.SetActive(true);
	}
	public void pointPlus(){
		// Adds scoreInt to the room's running total and saves it before showing it.
		PlayerPrefs.SetInt("scoreRoom"+selectRoom,PlayerPrefs.GetInt("scoreRoom"+selectRoom)+scoreInt);
		PlayerPrefs.Save();
		score.text = string.Empty+PlayerPrefs.GetInt("scoreRoom"+selectRoom);

			// The high score banner shows only once per run, the first time the running total
			// passes the stored highScoreRoom value.
			if(highScoreState){
				if(PlayerPrefs.GetInt("scoreRoom"+selectRoom) > PlayerPrefs.GetInt("highScoreRoom"+selectRoom)){
					highScorePlusText.text = "NEW HiGH SCORE !";
					highScorePlus.GetComponent<Animator>().Play ("highScore"); 
					if(selectRoom == 1 || selectRoom == 3 || selectRoom == 11 || selectRoom == 8 || selectRoom == 14){
						highScorePlusText.GetComponent<Text>().color = new Color32(255,255,255,120); 
					}else{
						highScorePlusText.GetComponent<Text>().color = new Color32(255,255,255,120);  
					}
					highScoreState = false;
				}
			}
		
	}

	/// <summary>
	/// Removes the first letter, updates the tile text and widens the combo bar by 5. When the word
	/// is used up, the tile is retagged open before Destroy takes effect at the end of the frame,
	/// so later lock searches no longer find it.
	/// </summary>
	public void subString(){		
		Camera.main.GetComponent<soundScirpts>().keyDownSound();
		objeString=objeString.Substring(1,objeString.Length-1);
		lockObje.transform.GetChild(2).GetComponent<Text>().text = objeString;
		
		combo.GetComponent<RectTransform>().sizeDelta = new Vector2(combo.GetComponent<RectTransform>().sizeDelta.x+5, combo.GetComponent<RectTransform>().sizeDelta.y);

		if(objeString== string.Empty){
			GetComponent<soundScirpts>().boomSound();
			lockObje.tag = "open";
			spawnParticle(lockObje);
			Destroy(lockObje);
		}
		stateCombo();
	}
	/// <summary>
	/// Thresholds are checked in rising order, so the highest one met wins: a width of 80 gives 2x,
	/// 160 gives 3x, and 240 or more gives 4x, with the width capped at 320. At 5 per letter, 16
	/// correct letters reach 2x and 48 reach 4x. Rooms 1, 3, 8, 11 and 14 get white tints; the
	/// others get red.
	/// </summary>
	public void stateCombo(){
	   
		if(combo.GetComponent<RectTransform>().sizeDelta.x >= 80){
			comboBack.GetComponent<Image>().sprite = comboSprite[0]; 
			if(selectRoom == 1 || selectRoom == 3 || selectRoom == 11 || selectRoom == 8 || selectRoom == 14){
				comboText.GetComponent<Text>().color = new Color32(255,255,255,50);
				comboBack.GetComponent<Image>().color = new Color32(255,255,255,180);
			}else{
			comboText.GetComponent<Text>().color = new Color32(255,000,000,50);
			comboBack.GetComponent<Image>().color = new Color32(255,000,000,180);
			}
			
			comboText.text = "2x";
			scoreInt=2;
		}
		if(combo.GetComponent<RectTransform>().sizeDelta.x >= 160){
			comboBack.GetComponent<Image>().sprite = comboSprite[1];
			if(selectRoom == 1 || selectRoom == 3 || selectRoom == 11 || selectRoom == 8 || selectRoom == 14){
				comboText.GetComponent<Text>().color = new Color32(255,255,255,50);
				comboBack.GetComponent<Image>().color = new Color32(255,255,255,180);
			}else{
			   comboBack.GetComponent<Image>().color = new Color32(255,000,000,180);
			   comboText.GetComponent<Text>().color = new Color32(255,000,000,50);
			}
		
			comboText.text = "3x";
			scoreInt=3;
		}
		if(combo.GetComponent<RectTransform>().sizeDelta.x >=240){
			comboBack.GetComponent<Image>().sprite = comboSprite[2]; 
			if(selectRoom == 1 || selectRoom == 3 || selectRoom == 11 || selectRoom == 8 || selectRoom == 14){
				comboText.GetComponent<Text>().color = new Color32(255,255,255,50);
				comboBack.GetComponent<Image>().color = new Color32(255,255,255,180);
			}else{
			comboBack.GetComponent<Image>().color = new Color32(255,000,000,180);
			comboText.GetComponent<Text>().color = new Color32(255,000,000,50);
			}
			
			comboText.text = "4x";
			scoreInt=4;
		}
		if(combo.GetComponent<RectTransform>().sizeDelta.x >= 320){
			combo.GetComponent<RectTransform>().sizeDelta = new Vector2(320, combo.GetComponent<RectTransform>().sizeDelta.y);
			comboBack.GetComponent<Image>().sprite = comboSprite[2];
			if(selectRoom == 1 || selectRoom == 3 || selectRoom == 11 || selectRoom == 8 || selectRoom == 14){
				comboText.GetComponent<Text>().color = new Color32(255,255,255,50);
				comboBack.GetComponent<Image>().color = new Color32(255,255,255,180);
			}else{
			comboBack.GetComponent<Image>().color = new Color32(255,000,000,180);
			comboText.GetComponent<Text>().color = new Color32(255,000,000,50);
			}
			
			comboText.text = "4x";
			scoreInt=4;
		}	

	}

	public void spawnedObject(){
	    lastRandom=random;
		GameObject spawnObject = Instantiate(spawnObje, new Vector3(Random.Range(-110, 110),250, 0), Quaternion.identity) as GameObject;
		string trimmedWord= roomString[random].Trim();
		string firstLetter =trimmedWord.Substring(0,1);
		

	  
		// When keyboard[1] is inactive, Ü, İ, Ö, Ç and Ş fold to U, I, O, C and S, so plain keys
		// find the tile through GameObject.Find on its name.
		if(!keyboard[1].activeSelf)
		{
			if(firstLetter=="Ü"){
				firstLetter="U";
			}
			if(firstLetter=="İ"){
				firstLetter="I";
			}
			if(firstLetter=="Ö"){
				firstLetter="O";
			}
			if(firstLetter=="Ç"){
				firstLetter="C";
			}
			if(firstLetter=="Ş"){
				firstLetter="S";
			}
			
		}
		spawnObject.name=firstLetter;
		
        spawnObject.transform.SetParent(gameCanvas.transform,false);
		// SetParent with false keeps the local values, and the tile ends up under gameMenu.
		spawnObject.transform.SetParent(gameMenu.transform,false);
		spawnObject.transform.localScale = new Vector3(1,1,1);
		spawnObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(Random.Range(-110, 110),250, 0);
		
	
		// Child 2 keeps the untrimmed word in both its name and its text; the name seeds
		// objeString when the tile is locked.
		spawnObject.gameObject.transform.GetChild(2).name = roomString[random];
		spawnObject.gameObject.transform.GetChild(2).GetComponent<Text>().text= roomString[random];

	
			// The same sprite goes on both child images.
			int spriteIndex =Random.Range(0,sprite.Length);
			spawnObject.transform.GetChild(0).transform.GetComponent<Image>().sprite = sprite[spriteIndex];
			spawnObject.transform.GetChild(1).transform.GetComponent<Image>().sprite = sprite[spriteIndex];

			// Sizes follow the text width: with a width of 50, the tile and both images become 80
			// by 110 and the collider 80 by 70.
			float textWidth = spawnObject.gameObject.transform.GetChild(2).GetComponent<Text>().preferredWidth;
			float height = textWidth+30;
			spawnObject.gameObject.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector3(textWidth+30,height+30, 1);
			spawnObject.gameObject.transform.GetChild(1).GetComponent<RectTransform>().sizeDelta = new Vector3(textWidth+30,height+30, 1);	
			spawnObject.gameObject.transform.GetChild(1).GetComponent<Image>().color = randomColors[Random.Range(0,randomColors.Length)];
			spawnObject.gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector3(textWidth+30,height+30, 1);
			spawnObject.gameObject.transform.GetComponent<BoxCollider2D>().size = new Vector2(textWidth+30,height-10);
	
			
	}
	public void backGround(){
		// selectRoom minus 1 equals selectedRoom, so both backgrounds take the current room's
		// material.
		background.gameObject.GetComponent<Image>().material = roomMaterial[selectRoom-1];
		gameOverbackground.gameObject.GetComponent<Image>().material = roomMaterial[selectRoom-1];
	}
}
