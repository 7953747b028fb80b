/*
 * Builds a first level with GeneralSetup, the sound object and a stray object, then runs one
 * frame. It checks that level "main" loads, the setup and sound objects survive, and the stray
 * object is gone.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class BootTests : World
{
	[Fact]
	public void BootKeepsGeneralSetupAndSoundAndOpensMain()
	{
		string loaded = null;
		Host.levelLoaded = level => loaded = level;
		Host.Build(() =>
		{
			Obj("GeneralSetup").AddComponent<LevelFormer>();
			Sfx();
			Obj("Leftover");
		});
		Host.Frame();
		Assert.Equal("main", loaded);
		Assert.Equal("main", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("GeneralSetup").GetComponent<LevelFormer>());
		Assert.NotNull(GameObject.Find("SFX"));
		Assert.Null(GameObject.Find("Leftover"));
	}
}
