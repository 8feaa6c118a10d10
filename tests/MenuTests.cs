/*
 * Checks the customize menu and the level buttons. The constructor resets the engine and builds
 * the customize scene, and each test steps a frame so the menu shows the saved choices. The tests
 * then page through catapults, textures and kings. They assert the sprite shown, a Lit or Black
 * tint for unlocked or locked, and the index saved in preferences. The last tests check leaving
 * for the main menu and the level buttons.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The tint of an unlocked choice; Black marks a locked one.
    /// </summary>
    static readonly Color Lit = new Color(1f, 1f, 1f);
    static readonly Color Black = new Color(0f, 0f, 0f);
    readonly Customize customize;

    public MenuTests()
    {
        Engine.Reset();
        customize = Scenes.Customize();
    }

    [Fact]
    public void ACatapultWrapsBothWaysAndOnlyAnUnlockedOneIsLitAndSaved()
    {
        Engine.Step(Scenes.Frame);
        // From the start, Next shows catapult 1 lit and saves it; Back wraps to 5, shown black and
        // not saved, so "cat" stays 1.
        customize.NextCat();
        Assert.Same(customize.cat1, customize.ImageCat.sprite);
        Assert.Equal(Lit, customize.ImageCat.color);
        Assert.Equal(1, PlayerPrefs.GetInt("cat"));

        customize.BackCat();
        Assert.Same(customize.cat5, customize.ImageCat.sprite);
        Assert.Equal(Black, customize.ImageCat.color);
        Assert.Equal(1, PlayerPrefs.GetInt("cat"));
        customize.NextCat();
        Assert.Same(customize.cat1, customize.ImageCat.sprite);

        // At level 13 two steps reach catapult 3, now lit and saved.
        PlayerPrefs.SetInt("level", 13);
        customize.NextCat();
        customize.NextCat();
        Assert.Same(customize.cat3, customize.ImageCat.sprite);
        Assert.Equal(Lit, customize.ImageCat.color);
        Assert.Equal(3, PlayerPrefs.GetInt("cat"));
    }

    [Fact]
    public void ATextureChangesBothBlockImagesByTheSameRule()
    {
        Engine.Step(Scenes.Frame);
        // One step changes both the square and the rect image; wrapping back to 5 is locked at
        // level 0, so both turn black and 1 stays saved.
        customize.NextTexture();
        Assert.Same(customize.texture1_A, customize.TextureBlockSquare.sprite);
        Assert.Same(customize.texture1_B, customize.TextureBlockRect.sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("texture"));

        customize.BackTexture();
        Assert.Same(customize.texture5_B, customize.TextureBlockRect.sprite);
        Assert.Equal(Black, customize.TextureBlockSquare.color);
        Assert.Equal(Black, customize.TextureBlockRect.color);
        Assert.Equal(1, PlayerPrefs.GetInt("texture"));

        // At level 20, textures 5 and 4 are lit and each is saved.
        PlayerPrefs.SetInt("level", 20);
        customize.NextTexture();
        customize.BackTexture();
        Assert.Equal(Lit, customize.TextureBlockRect.color);
        Assert.Equal(5, PlayerPrefs.GetInt("texture"));
        customize.BackTexture();
        Assert.Equal(Lit, customize.TextureBlockSquare.color);
        Assert.Equal(4, PlayerPrefs.GetInt("texture"));
    }

    [Fact]
    public void SixKingsWrapAndKingsThreeToSixUnlockByLevel()
    {
        Engine.Step(Scenes.Frame);
        // Six kings: Back from the start wraps to king 6, locked, so 0 stays saved; kings 1 and 2
        // are open at level 0.
        customize.BackCharacter();
        Assert.Same(customize.king_6, customize.King.sprite);
        Assert.Equal(Black, customize.King.color);
        Assert.Equal(0, PlayerPrefs.GetInt("userCharacter"));
        customize.NextCharacter();
        customize.NextCharacter();
        Assert.Same(customize.king_2, customize.King.sprite);
        Assert.Equal(2, PlayerPrefs.GetInt("userCharacter"));

        // At level 4 kings 3 and 4 unlock, but 5 stays black and the saved king stays 4.
        PlayerPrefs.SetInt("level", 4);
        customize.NextCharacter();
        Assert.Equal(Lit, customize.King.color);
        customize.NextCharacter();
        Assert.Equal(Lit, customize.King.color);
        Assert.Equal(4, PlayerPrefs.GetInt("userCharacter"));
        customize.NextCharacter();
        Assert.Equal(Black, customize.King.color);
        Assert.Equal(4, PlayerPrefs.GetInt("userCharacter"));
    }

    [Fact]
    public void CustomizeOpensOnTheSavedChoices()
    {
        // With level 8, the saved choices of 2 open on their sprites, lit.
        PlayerPrefs.SetInt("level", 8);
        PlayerPrefs.SetInt("cat", 2);
        PlayerPrefs.SetInt("texture", 2);
        PlayerPrefs.SetInt("userCharacter", 2);
        Engine.Step(Scenes.Frame);
        Assert.Same(customize.cat2, customize.ImageCat.sprite);
        Assert.Equal(Lit, customize.ImageCat.color);
        Assert.Same(customize.texture2_A, customize.TextureBlockSquare.sprite);
        Assert.Same(customize.king_2, customize.King.sprite);
        Assert.Equal(Lit, customize.King.color);
    }

    [Fact]
    public void BackToTheMainMenuStopsTheMenuMusic()
    {
        // Leaving destroys the menu music object and loads the main menu.
        customize.BackMainMenu();
        Assert.Null(GameObject.Find("AudioBgMainMenu"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ALevelButtonSavesLevelsOneToTwentyOneAndOpensTheBuilder()
    {
        // Button 7 saves the level and opens the builder; 22 is outside 1 to 21, so both the saved
        // 7 and the loaded scene stay as before.
        var button = Scenes.Add<LvlButton>("Lvl");
        button.lvl = 7;
        button.ClickLoadLevel();
        Assert.Equal(7, PlayerPrefs.GetInt("currentLevel"));
        Assert.Equal("fortressBuilder2", Application.loadedLevelName);

        Application.LoadLevel("LevelSelect");
        button = Scenes.Add<LvlButton>("Lvl");
        button.lvl = 22;
        button.ClickLoadLevel();
        Assert.Equal(7, PlayerPrefs.GetInt("currentLevel"));
        Assert.Equal("fortressBuilder2", Application.loadedLevelName);
    }
}
