/*
 * Drives the menus with Host taps, holds and waits, and checks which screen's GameObject is active
 * afterwards. The splash takes about three seconds, so Play.Menu waits 3.5 before any tap. The
 * sound test relies on Player.Start dropping the cached PlayerPrefs and unpausing the listener, so
 * a pause seen after a restart can only come from the saved choice.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void SplashGivesWayToTheMenuAfterAboutThreeSeconds() {
		Play.Start();
		// At 2.5 s the splash is still showing and at 3.1 s the menu is, so the switch falls
		// between the two.
		Host.Wait(2.5f);
		Assert.True(Play.Get<SplashScreen>().gameObject.activeSelf);
		Assert.False(Play.Get<StartMenu>().gameObject.activeSelf);
		Host.Wait(0.6f);
		Assert.False(Play.Get<SplashScreen>().gameObject.activeSelf);
		Assert.True(Play.Get<StartMenu>().gameObject.activeSelf);
	}

	[Theory]
	[InlineData("btnOptions", typeof(OptionMenu))]
	[InlineData("btnStory", typeof(StoryMenu))]
	[InlineData("btnCredits", typeof(CreditMenu))]
	[InlineData("btnStart", typeof(TutorialScreen))]
	public void EachMenuButtonOpensItsScreen(string button, System.Type screen) {
		StartMenu menu = Play.Menu();
		Host.Tap(button);
		Assert.False(menu.gameObject.activeSelf);
		Assert.True(Play.Get(screen).gameObject.activeSelf);
	}

	[Fact]
	public void ExitQuits() {
		Play.Menu();
		Host.Tap("btnExit");
		Assert.True(Player.quit);
	}

	[Theory]
	[InlineData("btnOptions", typeof(OptionMenu))]
	[InlineData("btnStory", typeof(StoryMenu))]
	[InlineData("btnCredits", typeof(CreditMenu))]
	public void BackReturnsToTheMenu(string button, System.Type screen) {
		StartMenu menu = Play.Menu();
		Host.Tap(button);
		Host.Tap("btnBack");
		Assert.True(menu.gameObject.activeSelf);
		Assert.False(Play.Get(screen).gameObject.activeSelf);
	}

	[Fact]
	public void SoundChoiceIsSavedAndAppliedAtTheNextLoad() {
		Play.Menu();
		Host.Tap("btnOptions");
		Host.Tap("btnSoundOff");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.True(AudioListener.pause);
		// Going back with the sound off prints nothing, while going back after turning it on
		// prints the sound.
		Assert.Equal("", Play.Output(() => Host.Tap("btnBack")));
		Host.Run("quit");

		// keepSave leaves PlayerPrefs.txt in place, so the run reads the sound value written
		// before it.
		Play.Start(keepSave: true);
		Host.Wait(3.5f);
		Assert.True(AudioListener.pause);
		Assert.True(Play.Get<OptionMenu>().btnSoundOff.Pressed);
		Host.Tap("btnOptions");
		Host.Tap("btnSoundOn");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.False(AudioListener.pause);
		Assert.Equal(1, AudioListener.volume);
		Assert.Contains("sound back", Play.Output(() => Host.Tap("btnBack")));
		Host.Run("quit");

		Play.Start(keepSave: true);
		Host.Wait(3.5f);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void StoryStartOpensTheMarket() {
		Play.Menu();
		Host.Tap("btnStory");
		Host.Tap("btnStart");
		Assert.True(Play.Get<MarketMenu>().gameObject.activeSelf);
		Assert.False(Play.Get<StoryMenu>().gameObject.activeSelf);
	}

	[Fact]
	public void TutorialIgnoresThePressThatOpenedItAndAFreshPressOpensTheMarket() {
		Play.Menu();
		Host.Hold("btnStart", 0.5f);
		Assert.True(Play.Get<TutorialScreen>().gameObject.activeSelf);
		Host.Hold("4,-4.2", 0.5f);
		// The market opens in the same scene, so the loaded level is still 0.
		Assert.Equal(0, Player.loadedLevel);
		Assert.False(Play.Get<TutorialScreen>().gameObject.activeSelf);
		Assert.True(Play.Get<MarketMenu>().gameObject.activeSelf);
	}

	[Fact]
	public void AScreenIgnoresThePressThatOpenedItUntilReleased() {
		StartMenu menu = Play.Menu();
		Host.Hold("1.5,0.55", 0.5f);
		Assert.True(menu.optionMenu.gameObject.activeSelf);
		Assert.False(menu.optionMenu.btnSoundOff.Pressed);
		Host.Tap("btnBack");
		// Story's Back button is moved onto the Story button, so a held press that was not ignored
		// would close the story screen at once.
		menu.storyMenu.btnBack.bounds = menu.btnStory.bounds;
		Host.Hold("btnStory", 0.5f);
		Assert.True(menu.storyMenu.gameObject.activeSelf);
		Assert.False(menu.gameObject.activeSelf);
	}

	[Fact]
	public void GameOverBackLoadsTheMenu() {
		Play.Start();
		Application.LoadLevel(2);
		// LoadLevel only takes effect at the end of a frame, so frames must run before the level
		// changes.
		Host.Frames(2);
		Assert.Equal(2, Player.loadedLevel);
		Assert.Contains("sound back", Play.Output(() => Host.Tap("btnBack")));
		Assert.Equal(0, Player.loadedLevel);
		Assert.True(Play.Get<SplashScreen>().gameObject.activeSelf);
	}
}
