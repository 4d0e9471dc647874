// The host's part: what Unity's build list, scenes, prefabs and Inspector would hold, built in code on the
// stand-in engine in stubs/, plus keyboard input from standard input and a text screen.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game as a console program: after Main checks its two arguments, start registers the
/// scene builders and steps three frames, then each line of standard input goes to input, followed
/// by thirty frames and print. The room and keyboard fields are read by game when the Game scene is
/// built, so they must be set before start; the tests set them and call start themselves. The loop
/// stops at end of input or once the game-over background is active.
/// </summary>
public static class host {
	public static int room;
	public static string keyboard;
	static int frame;

	static int Main(string[] args){
		// TryParse writes room even when a later check fails, but the program then exits with code
		// 2: "7 tr" passes, while "0 tr" or "7 de" fail.
		if(args.Length != 2 || !int.TryParse(args[0], out room) || room < 1 || room > 14 || !new[]{"tr","ing","en"}.Contains(args[1])){
			Console.Error.WriteLine("usage: dotnet run -- ROOM KEYBOARD   (ROOM 1 to 14, KEYBOARD tr, ing or en)");
			return 2;
		}
		keyboard = args[1];
		start();
		print();
		string line;
		while(!gamePlayer().gameOverbackground.activeSelf && (line = Console.ReadLine()) != null){
			input(line);
			frames(30);
			print();
		}
		return 0;
	}

	public static void start(){
		// LoadScene only records the name; the builder runs at the end of the next Step, after the
		// old scene has been cleared.
		SceneManager.buildList["Splash"] = () => new GameObject("splash").AddComponent<splashScreen>();
		SceneManager.buildList["Game"] = game;
		SceneManager.LoadScene("Splash");
		frame = 0;
		frames(3);
	}
	public static void frames(int count){
		for(int i = 0; i < count; i++){
			SceneManager.Step(1f/30);
			frame++;
		}
	}
	public static player gamePlayer(){
		return Camera.main.GetComponent<player>();
	}

	// A line that starts with a public soundScirpts method's name presses that button; any other line is keys.
	public static void input(string line){
		soundScirpts sounds = Camera.main.GetComponent<soundScirpts>();
		// DeclaredOnly keeps inherited methods out; the first public method whose name begins the
		// line wins, so "musicOn game" calls musicOn with the argument "game".
		MethodInfo button = typeof(soundScirpts).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).FirstOrDefault(m => line.StartsWith(m.Name));
		if(button != null){
			button.Invoke(sounds, button.GetParameters().Length == 0 ? null : new object[]{ line.Substring(button.Name.Length).Trim() });
			return;
		}
		player p = gamePlayer();
		Action<string> press = keyboard == "tr" ? p.keyboardTr : keyboard == "ing" ? (Action<string>)p.keyboardİng : p.keyboardEn;
		foreach(char key in line){
			// Invariant upper case turns "q" into "Q" but "i" into "I", never "İ", so a dotted
			// capital has to be typed as itself.
			press(char.ToUpperInvariant(key).ToString());
		}
	}

	public static void print(){
		player p = gamePlayer();
		Console.WriteLine("-- " + frame/30 + " s   score " + p.score.text + "   combo " + p.comboText.text + "   " + p.highScorePlusText.text);
		foreach(GameObject word in GameObject.FindGameObjectsWithTag("lock").Concat(GameObject.FindGameObjectsWithTag("open"))){
			// Child 2 is the word's text, as the template built in game lays it out; height is y
			// plus 4.5, the distance above the lines at y -4.5.
			Console.WriteLine("   " + word.transform.GetChild(2).GetComponent<Text>().text.PadRight(14) + (word.tag == "lock" ? "locked" : "      ") + "   height " + (word.transform.position.y + 4.5f).ToString("0.0"));
		}
		GameObject[] sounds = Camera.main.GetComponent<soundScirpts>().soundsObjects;
		Console.WriteLine("   played: " + string.Join(" ", sounds.Where(s => s.GetComponent<AudioSource>().isPlaying).Select(s => s.name)));
		Console.WriteLine("   muted: " + string.Join(" ", sounds.Where(s => s.GetComponent<AudioSource>().mute).Select(s => s.name)));
		// Clearing isPlaying after printing makes the next print list only the sounds played since
		// this one.
		foreach(GameObject s in sounds){
			s.GetComponent<AudioSource>().isPlaying = false;
		}
		if(p.gameOverbackground.activeSelf){
			Console.WriteLine("GAME OVER");
		}
	}

	// The Game scene: the main camera with the game's scripts, the canvas with what player's fields point at, and the two lines.
	static void game(){
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<UI>().selectedRoom = room;
		soundScirpts sounds = camera.AddComponent<soundScirpts>();
		// The name order fixes the indices used elsewhere: 1 is elektrik, 2 boom, 3 failedKeyDown,
		// 5 gameMusic and 6 menuMusic, which starts muted.
		sounds.soundsObjects = new[]{"buttonDown","elektrik","boom","failedKeyDown","keyDown","gameMusic","menuMusic"}.Select(n => make(n, camera.transform)).ToArray();
		foreach(GameObject s in sounds.soundsObjects){
			s.AddComponent<AudioSource>();
		}
		sounds.soundsObjects[6].GetComponent<AudioSource>().mute = true;

		player p = camera.AddComponent<player>();
		GameObject canvas = make("Canvas", null);
		canvas.transform.localScale = new Vector3(.01f, .01f, 1);
		p.gameCanvas = canvas.AddComponent<Canvas>();
		p.gameMenu = make("gameMenu", canvas.transform);
		p.background = image("background", canvas.transform);
		p.gameOverbackground = image("gameOverbackground", canvas.transform);
		p.gameOverbackground.SetActive(false);
		p.combo = image("combo", canvas.transform);
		p.combo.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 20);
		p.comboBack = image("comboBack", canvas.transform);
		p.score = text("score", canvas.transform);
		p.comboText = text("comboText", canvas.transform);
		p.highScorePlus = make("highScorePlus", canvas.transform);
		p.highScorePlus.AddComponent<Animator>();
		p.highScorePlusText = text("highScorePlusText", p.highScorePlus.transform);
		p.keyboard = new[]{ make("keyboardEn", canvas.transform), make("keyboardTr", canvas.transform) };
		p.keyboard[0].SetActive(keyboard != "tr");
		p.keyboard[1].SetActive(keyboard == "tr");
		p.sprite = new[]{ new Sprite(), new Sprite(), new Sprite() };
		p.comboSprite = new[]{ new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		p.roomMaterial = Enumerable.Range(1, 14).Select(i => new Material{ name = "room" + i }).ToArray();

		p.particle = make("particle", null);
		p.particle.SetActive(false);
		p.spawnObje = make("word", null);
		p.spawnObje.SetActive(false);
		p.spawnObje.tag = "open";
		p.spawnObje.AddComponent<BoxCollider2D>();
		p.spawnObje.AddComponent<moveToWards>();
		// Child order matters: highlight is 0, image 1 and text 2, and they are read by index.
		image("highlight", p.spawnObje.transform).SetActive(false);
		image("image", p.spawnObje.transform);
		text("text", p.spawnObje.transform);

		// The electric line "collider" lies under the left half of the screen, "collider2" under the right half.
		line("collider", -3);
		line("collider2", 3);
	}
	static GameObject make(string name, Transform parent){
		GameObject made = new GameObject(name);
		made.transform.SetParent(parent, false);
		return made;
	}
	static GameObject image(string name, Transform parent){
		GameObject made = make(name, parent);
		made.AddComponent<Image>();
		return made;
	}
	static Text text(string name, Transform parent){
		return make(name, parent).AddComponent<Text>();
	}
	static void line(string name, float x){
		GameObject made = make(name, null);
		// A 6 by 0.2 box centred on x: "collider" spans x -6 to 0 and "collider2" 0 to 6, both at
		// y -4.5.
		made.transform.position = new Vector3(x, -4.5f, 0);
		made.AddComponent<BoxCollider2D>().size = new Vector2(6, .2f);
	}
}
