using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTests
{
	[Fact]
	public void FirstRunDefaultsAreSavedAndReadBack()
	{
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		System.Environment.SetEnvironmentVariable("PREFS_FILE", prefs);
		Engine.Reset();
		GameObject go = new GameObject("data");
		csData data = go.AddComponent<csData>();
		Assert.Equal(1f, data.MscVol);
		Assert.Equal(1f, data.SfxVol);
		Engine.Reset();
		Assert.True(ObscuredPrefs.GetBool(csWords.PET + 0));
		Assert.True(ObscuredPrefs.GetBool(csWords.SKILL_SLOT_ADD));
		Assert.Equal(2, ObscuredPrefs.GetInt("INITIALIZE"));
	}
}
