/*
 * Checks the start screens, the main menu, language switching, channel-specific buttons, ads and
 * purchases, and the inventory scripts against simulated frames. Each test adds only the
 * components it needs, and tests of channel behaviour first create a Constant set to the chosen
 * channel. Host calls are read from the recording exposed as HostCalls. Static state that the base
 * constructor does not reset is cleared or restored by the tests that change it, such as the
 * language singleton and Constant.Language.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GameGlobalInfo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start screens, the menu, the language, the channel SDK and the inventory.
public class ScreenTests : HostTest
{
	[Fact]
	public void HealthTurnsSoundOnAsksTheInterstitialAndLoadsSplashTwoSecondsLater()
	{
		NewConstant(Constant.QuDaoType.HUAWEI);
		PlayerPrefs.SetInt("isSound", 1);
		Add<health>();
		// On HUAWEI, the first half-second frame saves isSound as 0 and asks for interstitial 1.
		// Splash is still not loaded after four frames and loads on the fifth.
		Frames(1, 0.5f);
		Assert.Equal(0, PlayerPrefs.GetInt("isSound"));
		Assert.Equal(new[] { "openInsert(1)" }, HostCalls);
		Frames(3, 0.5f);
		Assert.Equal("", Application.loadedLevelName);
		Frames(1, 0.5f);
		Assert.Equal("Splash", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingLoadsTheNextSceneAfterOneAndAHalfSeconds()
	{
		Constant.nextScene = "GamePlay";
		Add<LoadingScript>();
		// After three half-second frames, 1.5 seconds, the next scene is still not loaded, and it
		// loads on the fourth frame.
		Frames(3, 0.5f);
		Assert.Equal("", Application.loadedLevelName);
		Frames(1, 0.5f);
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuSwitchesSoundAnswersItsButtonsAndStartsTheGame()
	{
		NewConstant(Constant.QuDaoType.OPPO);
		PlayerPrefs.SetInt("isSound", 1);
		var menu = Add<MainScript>("MainMenu");
		menu.soundSprite = Add<UIButton>("Sound");
		menu.MainWin = new GameObject("MainWin");
		menu.MainWin.SetActive(false);
		menu.ExitWin = new GameObject("ExitWin");
		// A saved isSound of 1 means muted: the first frame sets the volume to 0 and the "sound
		// off" sprite. PressSound switches to volume 1, the "sound" sprite and a saved 0.
		Frames(1);
		Assert.Equal((0f, "sound off"), (AudioListener.volume, menu.soundSprite.normalSprite));
		menu.PressSound();
		Assert.Equal((1f, "sound", 0), (AudioListener.volume, menu.soundSprite.normalSprite, PlayerPrefs.GetInt("isSound")));

		menu.ShowExitWin();
		menu.PressNo();
		menu.PressYes();
		Assert.True(menu.MainWin.activeSelf && !menu.ExitWin.activeSelf && Application.quitAsked);
		menu.PressMore();
		Assert.Contains("/developer?", Application.openedURL);
		menu.PressRate();
		Assert.Contains("/details?", Application.openedURL);

		// LoadSelectLevel sets selLevelNo to 2 and nextScene to SelectLevel and loads Loading. The
		// host calls are checked across the whole test.
		menu.LoadSelectLevel();
		Assert.Equal((2, "SelectLevel", "Loading"), (GlobalInfo.selLevelNo, Constant.nextScene, Application.loadedLevelName));
		Assert.Equal(new[] { "exit()", "openInsert(4)", "openBanner()" }, HostCalls);
	}

	/// <summary>
	/// Clears LocalizationManager's private static _instance by reflection, so a test does not
	/// inherit an instance, and its language, left by an earlier test.
	/// </summary>
	static void NewLanguageManager()
	{
		typeof(LocalizationManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	[Fact]
	public void LanguageSwitchMovesTextsAndImagesBetweenChineseAndEnglish()
	{
		NewLanguageManager();
		var text = Add<Text>("Title");
		text.gameObject.AddComponent<LocalizationText>().key = "start";
		var image = Add<Image>("Logo");
		var logo = image.gameObject.AddComponent<LocalizationImage>();
		logo.zh = new Sprite();
		logo.en = new Sprite();
		Frames(1);
		// The first frame fills the text and image in Chinese. The switch plus one more frame
		// gives English and saves "en".
		Assert.Equal(("开始游戏", logo.zh), (text.text, image.sprite));
		Add<ButtonClick>().onChangeLangClick();
		Frames(1);
		Assert.Equal(("Start", logo.en, "en"), (text.text, image.sprite, PlayerPrefs.GetString("lang")));
	}

	[Fact]
	public void TheFirstStartTakesTheDefaultLanguage()
	{
		NewLanguageManager();
		Constant.Language = "en";
		// With no saved language, GetInstance takes Constant.Language and saves it. The finally
		// block restores "zh" because the base constructor does not reset this static field.
		try {
			Assert.Equal("Start", LocalizationManager.GetInstance.GetValue("start"));
			Assert.Equal("en", PlayerPrefs.GetString("lang"));
		} finally {
			Constant.Language = "zh";
		}
	}

	[Theory]
	[InlineData("en")]
	[InlineData("fr")]
	public void ASwitchFromAnythingButChineseGoesToChinese(string saved)
	{
		// Any saved language other than zh switches to zh, including one the code does not know.
		PlayerPrefs.SetString("lang", saved);
		Add<ButtonClick>().onChangeLangClick();
		Assert.Equal(("zh", "zh"), (PlayerPrefs.GetString("lang"), LocalizationManager.GetInstance.language));
	}

	[Theory]
	[InlineData(Constant.QuDaoType.TEST, "video gonggao", null)]
	[InlineData(Constant.QuDaoType.HUAWEI, "video libao", null)]
	[InlineData(Constant.QuDaoType.OPPO, "video moregame close yinsi gonggao kefu", "客服QQ：\n10000002")]
	[InlineData(Constant.QuDaoType.VIVO, "video close yinsi gonggao kefu", "客服QQ：10000001")]
	public void ChannelButtonsShowByChannel(Constant.QuDaoType channel, string shown, string qq)
	{
		NewConstant(channel);
		// Each button is named after a channel key and gets that key as curqudao, and the channel
		// decides which buttons stay active.
		var buttons = "video libao moregame close yinsi gonggao kefu".Split(' ').Select(name => {
			var show = Add<MyShow>(name);
			show.curqudao = name;
			return show.gameObject;
		}).ToArray();
		var qqLine = Add<Text>("QQ");
		// The QQ text sits under the kefu button at index 6. It is filled only for OPPO and VIVO
		// and stays null otherwise.
		qqLine.transform.parent = buttons[6].transform;
		Frames(1);
		Assert.Equal(shown, string.Join(" ", buttons.Where(b => b.activeSelf).Select(b => b.name)));
		Assert.Equal(qq, qqLine.text);
	}

	[Fact]
	public void ChannelButtonClicksReachTheHost()
	{
		NewConstant(Constant.QuDaoType.OPPO);
		var click = Add<MyButtonClick>();
		Frames(1);
		click.onExitClick();
		click.onJumpGameClick();
		click.onYSClick();
		// The first OPPO frame records openInsert(0) and openInsert(1) before the clicks' exit(),
		// jumpGame() and clickYS().
		Assert.Equal(new[] { "openInsert(0)", "openInsert(1)", "exit()", "jumpGame()", "clickYS()" }, HostCalls);
	}

	[Theory]
	[InlineData(Constant.QuDaoType.HUAWEI, "init2() openInsert(1) pay(3) openBanner() destroyBanner()")]
	[InlineData(Constant.QuDaoType.OPPO, "openInsert(2) openBanner() destroyBanner()")]
	[InlineData(Constant.QuDaoType.TEST, "openBanner() destroyBanner()")]
	public void AdsAndPurchasesReachTheHostOnTheirChannelsOnly(Constant.QuDaoType channel, string calls)
	{
		var constant = NewConstant(channel);
		Add<RewardNode>("RewardNode");
		Frames(1);
		constant.openInsert(1);
		constant.openInsertOP(2);
		constant.pay(3);
		constant.openBanner();
		constant.destroyBanner();
		// HUAWEI records init2() first, then passes on openInsert and pay. OPPO passes on
		// openInsertOP as openInsert(2). All three channels pass on the banner calls.
		Assert.Equal(calls, string.Join(" ", HostCalls));
	}

	[Fact]
	public void QueriesReturnTheHostsAnswers()
	{
		var constant = NewConstant(Constant.QuDaoType.TEST);
		// The host answers are set directly on the recording object, and getJiFei gives false on
		// TEST.
		ChannelActivity.current.status = 2;
		ChannelActivity.current.reward = false;
		Assert.Equal((2, false, false), (constant.getStatus(), constant.getReward(), constant.getJiFei()));
	}

	[Theory]
	[InlineData(false, "")]
	[InlineData(true, "openVideo()")]
	public void RewardedVideoRunsTheListenersOnce(bool showVideo, string calls)
	{
		var constant = NewConstant(Constant.QuDaoType.TEST);
		Add<RewardNode>("RewardNode");
		// This overrides the true set by the base constructor. With ShowVideo off, the listener
		// runs without asking the host; with it on, the listener runs after the openVideo() call.
		// Either way it runs exactly once.
		Constant.ShowVideo = showVideo;
		int rewards = 0;
		constant.videoRewarded.AddListener(() => rewards++);
		constant.openVideo();
		Assert.Equal((1, calls), (rewards, string.Join(" ", HostCalls)));
	}

	[Fact]
	public void EquipItemsEquipsTheKnownIdsAndRemovesItself()
	{
		var items = Add<InvDatabase>("Items").items;
		items.Add(new InvBaseItem { id = 7, minItemLevel = 3, maxItemLevel = 5 });
		// Ids 7 and 9 are known and 42 is not. Because id 9's minimum equals its maximum, its
		// level is forced to 10.
		items.Add(new InvBaseItem { id = 9, minItemLevel = 10, maxItemLevel = 10 });
		var equip = Add<EquipItems>("Hero");
		equip.itemIDs = new[] { 7, 42, 9 };
		// Console output is captured so the test can check the message for the unresolved id, then
		// restored in finally so later output is written normally.
		var console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try {
			Frames(1);
		} finally {
			Console.SetOut(console);
		}
		var equipped = equip.gameObject.GetComponent<InvEquipment>().equippedItems;
		Assert.Equal(new[] { 7, 9 }, equipped.Select(item => item.baseItemID));
		Assert.All(equipped, item => Assert.InRange(item.itemLevel, item.baseItem.minItemLevel, item.baseItem.maxItemLevel));
		Assert.All(equipped, item => Assert.InRange((int)item.quality, 0, 11));
		Assert.Contains("Can't resolve the item ID of 42", log.ToString());
		// After equipping, the component has removed itself.
		Assert.Null(equip.gameObject.GetComponent<EquipItems>());
	}

	[Fact]
	public void EquipRandomItemEquipsFromTheFirstDatabaseOnClickOnceItHasEquipment()
	{
		var items = Add<InvDatabase>("Items").items;
		items.Add(new InvBaseItem { id = 7, minItemLevel = 3, maxItemLevel = 3 });
		var button = Add<EquipRandomItem>("Button");
		// With no equipment set, this first click equips nothing. After equipment is set, one
		// click equips the only item, at level 3 because its range is 3 to 3.
		button.gameObject.SendMessage("OnClick");
		button.equipment = Add<InvEquipment>("Hero");
		button.gameObject.SendMessage("OnClick");
		var item = Assert.Single(button.equipment.equippedItems);
		Assert.Equal((items[0], 3), (item.baseItem, item.itemLevel));
	}
}
