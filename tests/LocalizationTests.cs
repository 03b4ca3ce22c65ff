using UnityEngine;
using UnityEngine.UI;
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
	public void LabelGetsItsTextAtStart()
	{
		Scene.NewGame();
		LocalizationManager.instance.LoadLocalizedText("Spanish");
		GameObject label = new GameObject("Label");
		label.AddComponent<LocalizationUIText>().key = "Map";
		EngineLoop.RunFrame(0f);
		Assert.Equal("Mapa", label.GetComponent<Text>().text);
	}

	[Fact]
	public void SavedLanguageIsLoadedAtStart()
	{
		Scene.NewGame();
		LocalizationManager.instance.currentLanguageID = LocalizationManager.SPANISH;
		new SaveData().Save();
		Scene.ResetStatics();
		EngineLoop.Reset();
		Scene.Start();
		Assert.Equal(LocalizationManager.SPANISH, LocalizationManager.instance.currentLanguageID);
		Assert.Equal("Mapa", LocalizationManager.instance.GetText("Map"));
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
