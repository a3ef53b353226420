/*
 * Drives the menu and game scenes through the Play helper and checks the results in Engine's
 * recorded GUI texts, stored preferences and scene objects. Each test first calls Play.Start or
 * Play.Game, sometimes passing a callback that seeds preferences. It then sends scripted commands
 * such as open, click, frames and key through Play.Run before asserting. ShowsGui needs an exact
 * string match, while Assert.Contains with a predicate checks a prefix or substring.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
	/// <summary>
	/// Matches whole strings only, so a partial label such as a prefix would return false here.
	/// </summary>
	static bool ShowsGui(string text) { return Engine.GuiTexts.Contains(text); }

	[Fact]
	public void InstructionsPicturesSwitchTheInfoText()
	{
		Play.Start();
		Play.Run("open Instructions");
		Assert.Contains(Engine.GuiTexts, t => t.StartsWith("You can control the game tilting"));
		Play.Run("click bats", "frames 1");
		Assert.True(ShowsGui("Bats make you loose control for a period of time and reduce the jump."));
		Play.Run("click Back");
		Assert.False(Play.Shown("Instructions"));
		Assert.False(Play.Find<MenuNGUI>("MenuManager").showingMenus);
	}

	[Fact]
	public void StartGameMenuBuysGemRushAndStartsThroughTheLoadingScreen()
	{
		// Seeding 150 gems covers the 100-gem price, so the buy option appears instead of the
		// need-gems message.
		Play.Start(() => EncryptedPlayerPrefs.SetInt("TotalGemas", 150));
		Play.Run("open StartGameMenu", "click Gem Rush", "frames 1");
		Assert.True(ShowsGui("[Buy for\n100 Gems]"));
		Play.Run("click Buy for 100 Gems", "frames 1");
		// 150 minus the 100-gem price leaves 50, and the purchase is stored as a flag of 1.
		Assert.Equal(50, EncryptedPlayerPrefs.GetInt("TotalGemas"));
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("BoughtGemRush"));
		Assert.Throws<System.NullReferenceException>(() => Play.Run("click Start!", "key Escape"));
		Play.Run("frames 1");
		Assert.Equal(1, PlayerPrefs.GetInt("GameMode"));
		Assert.Equal("game", Application.loadedLevelName);
		Assert.True(Play.Shown("Loading Screen"));
		GUITexture image = Play.Find<GUITexture>("Loading Screen");
		Assert.False(image.enabled);
		// The image is enabled only while a load is pending, and one frame later it is disabled
		// again. Loading by index shows it in the same way as loading by name.
		LoadingScreen.Load("game");
		Assert.True(image.enabled);
		Play.Run("frames 1");
		Assert.False(image.enabled);
		LoadingScreen.Load(0);
		Assert.True(image.enabled);
	}

	[Fact]
	public void StartGameMenuWithoutGemsOnlyAsksForThem()
	{
		// With no gems seeded, the menu asks for 100 Gems and never offers Start!.
		Play.Start();
		Play.Run("open StartGameMenu", "click Gem Rush", "frames 1");
		Assert.True(ShowsGui("You need 100 Gems"));
		Assert.False(ShowsGui("[Start!]"));
	}

	[Fact]
	public void AchievementsMenuListsUnlockedAndSyncs()
	{
		Play.Start(() =>
		{
			PlayerPrefs.SetString("useSwarm", "true");
			// Two achievements are marked unlocked. Unlocked entries are listed with Achi and
			// locked ones with noAchi.
			EncryptedPlayerPrefs.SetInt("Achiv1", 1);
			EncryptedPlayerPrefs.SetInt("Achiv13", 1);
			EncryptedPlayerPrefs.SetInt("Record", 321);
		});
		Play.Run("open AchievementsMenu", "frames 1");
		Assert.True(ShowsGui("Achi: 50 Gems"));
		Assert.True(ShowsGui("noAchi: 20 Gems"));
		Assert.True(ShowsGui("Achi: Wait...What?"));
		Assert.Contains(Engine.GuiTexts, t => t.Contains("Distance Record: 321"));
		// Play.Run returns its output text, which must include the Swarm unlock call that Sync
		// emits.
		Assert.Contains("Swarm.unlockAchievement(1859)", Play.Run("click Sync"));
		Play.Run("click Back");
		Assert.False(Play.Shown("AchievementsMenu"));
	}

	[Fact]
	public void AboutShowsItsTextAndCloses()
	{
		Play.Start();
		Play.Run("open About");
		Assert.True(ShowsGui("About the game"));
		Play.Run("click Back");
		Assert.False(Play.Shown("About"));
	}

	[Fact]
	public void MenuSceneHelpers()
	{
		Play.Start();
		Assert.Equal(Color.gray, Play.Find<UISprite>("Leaderboards Button Icon").color);
		Assert.False(Play.Find<BoxCollider>("Leaderboards Button").enabled);
		Assert.False(Play.Shown("Santa"));
		// Santa stays hidden until just over one second has passed.
		Play.Seconds(1.1f);
		Assert.True(Play.Shown("Santa"));

		Play.Run("@Intro Dance", "@Intro PlayRumble");
		Assert.True(Play.Find<ParticleEmitter>("Snow").emit);
		Assert.Equal("Dance Tunnel", Play.Find<MeshRenderer>("Tunnel").material.name);
		Assert.Equal("final music", Play.Find<AudioSource>("MenuManager").clip.name);
		Assert.Equal("rumble", Play.Find<AudioSource>("Intro").lastPlayed.name);

		SkinnedMeshRenderer merged = Play.Find<SkinnedMeshRenderer>("Menu Character");
		// The merged character has 6 vertices and 2 bones, and its first bind pose maps vertex 1
		// onto Vector3.up. Part 0 is no longer shown afterwards.
		Assert.Equal(6, merged.sharedMesh.vertexCount);
		Assert.Equal(0.5f, merged.sharedMesh.uv[3].x);
		Assert.Equal(1f, merged.sharedMesh.uv[5].x);
		Assert.Equal(2, merged.bones.Length);
		Assert.Equal(Vector3.up, merged.sharedMesh.bindposes[0].MultiplyPoint3x4(merged.sharedMesh.vertices[1]));
		Assert.False(Play.Shown("Part 0"));

		Play.Run("yesUseFeint");
		GameObject music = GameObject.Find("Music");
		// Reloading the menu must keep the same Music object rather than adding a second one.
		Application.LoadLevel("menu");
		Play.Run("frames 2");
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Music");
		Assert.True(GameObject.Find("Music") == music);
		// After yesUseFeint, the leaderboard icon changes from gray to white.
		Assert.Equal(Color.white, Play.Find<UISprite>("Leaderboards Button Icon").color);
	}

	[Fact]
	public void GemCanBeMarkedUnused()
	{
		Play.Game();
		// changeName retags the gem so that it is found under GemsUnused.
		Play.Run("@Gem changeName");
		Assert.Contains(GameObject.FindGameObjectsWithTag("GemsUnused"), g => g.name == "Gem");
	}
}
