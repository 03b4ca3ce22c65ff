/*
 * Checks LocalizationManager: English text at start, a loaded Spanish table, keys with no text
 * returned as they are, the saved language restored when a restarted game starts, and a second
 * manager that removes its own object and leaves the first as the instance.
 */
using UnityEngine;
using Xunit;

public class LocalizationTests
{
	[Fact]
	public void LoadedLanguageGivesItsTextsAndMissingKeysFallBack()
	{
		Scene.NewGame();
		LocalizationManager lm = LocalizationManager.instance;
		Assert.Equal("Training Grounds", lm.GetText("TrainingGrounds"));
		lm.LoadLocalizedText("Spanish");
		Assert.Equal("Campo de entrenamiento", lm.GetText("TrainingGrounds"));
		Assert.Equal("NoSuchKey", lm.GetText("NoSuchKey"));
		Assert.True(lm.GetIsReady());
	}

	[Fact]
	public void SavedLanguageIsLoadedAtStartAndLabelsShowIt()
	{
		Assert.Equal("Map", Scene.Text(Scene.NewGame(), "MapButton/Text"));
		LocalizationManager.instance.currentLanguageID = LocalizationManager.SPANISH;
		new SaveData().Save();
		// The restart keeps the same save folder, so Scene.Start reads the saved Spanish choice
		// and the Map label shows it.
		Scene.ResetStatics();
		EngineLoop.Reset();
		GameObject canvas = Scene.Start();
		Assert.Equal(LocalizationManager.SPANISH, LocalizationManager.instance.currentLanguageID);
		Assert.Equal("Mapa", Scene.Text(canvas, "MapButton/Text"));
	}

	[Fact]
	public void ASecondManagerRemovesItself()
	{
		Scene.NewGame();
		LocalizationManager first = LocalizationManager.instance;
		GameObject copy = new GameObject("LocalizationManager2");
		copy.AddComponent<LocalizationManager>();
		EngineLoop.RunFrame(0f);
		Assert.Same(first, LocalizationManager.instance);
		Assert.Null(GameObject.Find("LocalizationManager2"));
	}
}
