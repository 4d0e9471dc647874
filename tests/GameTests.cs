/*
 * Drives the game through host: begin sets host's room and keyboard and restarts it, and each test
 * then steps frames, types through host.input and checks words, sounds and UI fields. Sounds are
 * read by their index in soundsObjects. PlayerPrefs is one static dictionary for the whole run, so
 * a test sets the keys its checks rely on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in engine's scene is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// The statics must be set before start, since the Game scene reads them when it is built.
	/// </summary>
	static player begin(int room, string keyboard){
		host.room = room;
		host.keyboard = keyboard;
		host.start();
		return host.gamePlayer();
	}
	static AudioSource sound(int index){
		return Camera.main.GetComponent<soundScirpts>().soundsObjects[index].GetComponent<AudioSource>();
	}
	// Clears the screen until the word wanted (any word when null) falls.
	static GameObject spawnUntil(string word){
		for(int i = 0; i < 500; i++){
			host.frames(1);
			GameObject[] open = GameObject.FindGameObjectsWithTag("open");
			GameObject found = open.FirstOrDefault(w => word == null || w.transform.GetChild(2).name == word);
			// The bool conversion is false for null, so a missing word just keeps the loop going,
			// up to 500 frames, after which null is returned.
			if(found) return found;
			// These destroys take effect at the end of the next frame.
			foreach(GameObject w in open) GameObject.Destroy(w);
		}
		return null;
	}

	[Fact]
	public void SplashLoadsTheGameScene(){
		begin(1, "tr");
		Assert.Null(GameObject.Find("splash"));
		Assert.NotNull(host.gamePlayer());
	}

	[Fact]
	public void RoomStartLoadsItsWordsResetsScoresAndSetsItsMaterial(){
		PlayerPrefs.SetInt("scoreRoom3", 50);
		player p = begin(7, "tr");
		Assert.Equal(new[]{"EKMEK","PEYNİR","ZEYTİN","ÇAY","SÜT","BAL","REÇEL"}, p.roomString);
		Assert.Equal(0, PlayerPrefs.GetInt("scoreRoom3"));
		Assert.Equal("room7", p.background.GetComponent<Image>().material.name);
		Assert.Equal("room7", p.gameOverbackground.GetComponent<Image>().material.name);
	}

	[Theory]
	[InlineData("tr")]
	[InlineData("en")]
	public void EveryWordOfTheRoomSpawnsNamedByItsFirstLetter(string keyboard){
		player p = begin(9, keyboard);
		HashSet<string> seen = new HashSet<string>();
		for(int i = 0; i < 400; i++){
			foreach(GameObject w in GameObject.FindGameObjectsWithTag("open")){
				string word = w.transform.GetChild(2).name;
				int turkish = "ÜİÖÇŞ".IndexOf(word[0]);
				seen.Add(word);
				// With the en keyboard a Turkish initial is named by the plain letter at the same
				// index, so "ÇAY" is named "C"; otherwise the name is the word's first letter.
				Assert.Equal(keyboard == "en" && turkish >= 0 ? "UIOCS"[turkish].ToString() : word.Substring(0, 1), w.name);
				Assert.Equal(p.gameMenu.transform, w.transform.parent);
				Assert.Equal(word.Length * 10 + 30, w.GetComponent<RectTransform>().sizeDelta.x);
				GameObject.Destroy(w);
			}
			host.frames(1);
		}
		Assert.Equal(p.roomString.OrderBy(w => w), seen.OrderBy(w => w));
	}

	[Fact]
	public void RoomElevenStartsWithAnExtraWordAndNeverShowsTwoOfOneLetter(){
		begin(4, "tr");
		host.frames(50);
		Assert.Single(GameObject.FindGameObjectsWithTag("open"));
		// A first pick equal to lastRandom's start value skips the first frame's spawn, and then the extra word comes alone.
		Assert.Contains(Enumerable.Range(0, 20), i => {
			begin(11, "tr");
			host.frames(10);
			return GameObject.FindGameObjectsWithTag("open").Length == 2;
		});
		for(int i = 0; i < 200; i++){
			host.frames(1);
			string[] names = GameObject.FindGameObjectsWithTag("open").Select(w => w.name).ToArray();
			Assert.Equal(names.Distinct().Count(), names.Length);
		}
	}

	[Theory]
	[InlineData(-2, true)]
	[InlineData(2, false)]
	public void AWordOnEitherLineEndsTheGame(float x, bool electric){
		player p = begin(5, "en");
		GameObject w = spawnUntil(null);
		// y -4 puts the word just above the lines; x -2 lies over "collider" and x 2 over
		// "collider2", and only the first case expects the electric sound.
		w.transform.position = new Vector3(x, -4, 0);
		host.frames(30);
		Assert.True(p.gameOverbackground.activeSelf);
		Assert.Equal(electric, sound(1).isPlaying);
		Assert.False((bool)w);
	}

	[Theory]
	[InlineData("tr", "GÜZELŞEHİR")]
	[InlineData("ing", "GUZELSEHIR")]
	[InlineData("en", "GÜZELŞEHİR")]
	public void TypingAWordBurstsItAndAWrongKeyResetsTheCombo(string keyboard, string keys){
		player p = begin(4, keyboard);
		GameObject w = spawnUntil("GÜZEL ŞEHİR");
		host.input(keys);
		Assert.True(sound(2).isPlaying);
		// "GÜZEL ŞEHİR" has ten letters; its space is not typed.
		Assert.Equal("10", p.score.text);
		// The burst word is gone only after a frame, when its destroy is carried out.
		host.frames(1);
		Assert.False((bool)w);
		host.input("Q");
		Assert.True(sound(3).isPlaying);
		Assert.Equal(0f, p.combo.GetComponent<RectTransform>().sizeDelta.x);
		Assert.False(p.gameOverbackground.activeSelf);
	}

	[Fact]
	public void AWrongKeyInRoomThreeEndsTheGame(){
		player p = begin(3, "tr");
		host.input("Q");
		Assert.True(p.gameOverbackground.activeSelf);
	}

	[Fact]
	public void ComboGrowsToFourTimesWithinItsCapAndTheBannerShowsOnce(){
		PlayerPrefs.SetInt("highScoreRoom1", 3);
		player p = begin(1, "tr");
		int letters = 0;
		while(letters < 70){
			foreach(char key in spawnUntil(null).transform.GetChild(2).name){
				// Prefixing "0" reads the empty score text before the first point as 0.
				int before = int.Parse("0" + p.score.text);
				host.input(key.ToString());
				letters++;
				float width = p.combo.GetComponent<RectTransform>().sizeDelta.x;
				int times = width >= 240 ? 4 : width >= 160 ? 3 : width >= 80 ? 2 : 1;
				// The bar grows 5 per letter up to a cap of 320: letter 16 reaches 80 and 2x, and
				// letter 48 reaches 240 and 4x.
				Assert.Equal(System.Math.Min(320, 5 * letters), width);
				Assert.Equal(before + times, int.Parse(p.score.text));
				Assert.Equal(times == 1 ? "" : times + "x", p.comboText.text);
				// The high score is 3, so the banner is expected only on the key that carries the
				// score past 3; it is cleared after each check.
				Assert.Equal(before <= 3 && before + times > 3 ? "NEW HiGH SCORE !" : "", p.highScorePlusText.text);
				p.highScorePlusText.text = "";
			}
		}
	}

	[Fact]
	public void GameOverSavesOnlyAHigherScore(){
		player p = begin(5, "en");
		UI ui = Camera.main.GetComponent<UI>();
		PlayerPrefs.SetInt("scoreRoom5", 7);
		PlayerPrefs.SetInt("highScoreRoom5", 6);
		ui.gameOver();
		Assert.Equal(7, PlayerPrefs.GetInt("highScoreRoom5"));
		Assert.False(p.spawnSate);
		Assert.True(p.gameOverbackground.activeSelf);
		PlayerPrefs.SetInt("highScoreRoom5", 9);
		ui.gameOver();
		Assert.Equal(9, PlayerPrefs.GetInt("highScoreRoom5"));
	}

	[Fact]
	public void SoundButtonsSwitchEffectsAndMusic(){
		begin(2, "tr");
		host.input("soundOff");
		// soundOff is expected to mute the five effects but not the game music.
		Assert.True(Enumerable.Range(0, 5).All(i => sound(i).mute));
		Assert.False(sound(5).mute);
		host.input("musicOff");
		PlayerPrefs.SetInt("menuMusicState", 1);
		host.input("musicOn game");
		Assert.True(sound(5).mute);
		PlayerPrefs.SetInt("menuMusicState", 0);
		host.input("musicOn menu");
		Assert.True(sound(5).mute);
		Assert.False(sound(6).mute);
		host.input("gameSound false");
		Assert.True(sound(5).mute);
		host.input("musicOn game");
		Assert.False(sound(5).mute);
		Assert.True(sound(6).mute);
	}
}
