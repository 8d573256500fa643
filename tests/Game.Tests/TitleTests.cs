/*
 * Drives the game from launch with the Play harness and checks the title screen. It covers the
 * version text, the start button, the ad object, the window mode, looping background music and the
 * logo sprite. It also checks that saved system data changes the logo language and mutes the
 * music.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
	[Fact]
	public void StartShowsTitleAfterLogoAndThreeSeconds()
	{
		var p = new Play().Do("wait 400");
		Assert.Equal("Ver 1.0.0", p.Find<Text>("version").text);
		Assert.NotNull(GameObject.Find("button_start"));
		Assert.Null(GameObject.Find("loading"));
		Assert.Null(GameObject.Find("logo(Clone)"));
		Assert.NotNull(GameObject.Find("admob(Clone)"));
		Assert.Equal("Wtc", p.gm.windowMode);
		var bgm = p.Find<AudioSource>("BGM(Clone)");
		Assert.True(bgm.isPlaying && bgm.loop && !bgm.mute);
		Assert.Equal("title_logo_jp", p.Find<Image>("logo").sprite.name);
	}

	[Fact]
	public void SavedLanguageAndMuteApplyOnTitle()
	{
		// The save's systemdata value is itself a JSON string, so its inner quotes are escaped
		// twice; language 1 is expected to give the English logo and sound true a muted BGM.
		var p = new Play("{\"systemdata\":\"{\\\"language\\\":1,\\\"sound\\\":true}\"}").Do("wait 400");
		Assert.True(p.Find<AudioSource>("BGM(Clone)").mute);
		Assert.Equal("title_logo_en", p.Find<Image>("logo").sprite.name);
	}
}
