/*
 * Drives the start menu with typed names and button clicks, then reads the results back from the
 * SkinManager, its game and shape managers, the active scene and the network manager. Each test
 * starts from the game that the Play constructor builds, so choices made in one test are not read
 * by another.
 */
using System.Linq;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Looked up again on every use, so it reaches whichever SkinManager object the current scene
    /// holds at that moment.
    /// </summary>
    static SkinManager Skins => Find("SkinManager").GetComponent<SkinManager>();
    static Image Image(string name) => Find(name).GetComponent<Image>();

    [Fact]
    public void DifferentNamesAreKeptOnThePrefabAndThePanelCloses()
    {
        Run("type P1Name Annabelle-Christina-Maria", "type P2Name Bob", "click NextButton");

        // Names are cut to their first 18 characters: "Annabelle-Christina-Maria" has 25, and
        // "Annabelle-Christin" is what remains.
        Assert.Equal("Annabelle-Christin", Skins.gameManager.p1Name);
        Assert.Equal("Bob", Skins.gameManager.p2Name);
        Assert.Null(Find("NamePanel"));
    }

    [Fact]
    public void TheSameNameTwiceOrTwoEmptyFieldsShowTheErrorAndKeepThePanel()
    {
        // Two empty fields count as invalid, just as two equal names do.
        Run("click NextButton");
        Assert.NotNull(Find("NameError"));
        Assert.NotNull(Find("NamePanel"));

        Run("type P1Name Ann", "type P2Name Ann", "click NextButton");
        Assert.NotNull(Find("NamePanel"));
        // After the refused pair p1Name is still null, so a failed check stores neither name.
        Assert.Null(Skins.gameManager.p1Name);
    }

    [Fact]
    public void CarouselsWrapAtBothEndsAndPlayerTwoUsesPlayerOnesSkins()
    {
        // Right from the first circle shows Circle2 and left brings back Circle0, so the two
        // buttons step in opposite directions through the list.
        Run("click RightButton1");
        Assert.Equal("Circle2", Image("Preview1").sprite.name);
        Run("click LeftButton1");
        Assert.Equal("Circle0", Image("Preview1").sprite.name);

        // Carousel 8 belongs to player two but shows Star sprites; three steps bring it back to
        // Star0, so it wraps instead of stopping at an end.
        Run("click LeftButton8", "click LeftButton8", "click LeftButton8");
        Assert.Equal("Star0", Image("Preview8").sprite.name);
        Run("click LeftButton6");
        Assert.Equal("Square1", Image("Preview6").sprite.name);
    }

    [Fact]
    public void ColourButtonsColourTheirPlayersPreview()
    {
        Run("click GreenButton", "click PurpleButton2");
        Assert.Equal(Color.green, Image("ColorPreview1").color);
        Assert.Equal(Color.magenta, Image("ColorPreview2").color);

        Run("click OrangeButton2");
        // Orange has no Color constant, so the expected colour is read from the OrangeImage
        // swatch.
        Assert.Equal(Image("OrangeImage").color, Image("ColorPreview2").color);
    }

    [Fact]
    public void FinishPutsTheSkinsAndColoursOnThePrefabsAndLoadsAMap()
    {
        Run("click LeftButton3", "click BlueButton", "click YellowButton2", "click FinishButton");

        // Only carousel 3 was moved, so carousel 8 keeps its first skin, Star0.
        Assert.Equal("Triangle1", Skins.selectedSkin3.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Star0", Skins.selectedSkin8.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(Color.blue, Skins.shapeManager.triangle.GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.yellow, Skins.shapeManager.star2.GetComponent<SpriteRenderer>().color);
        // One frame lets the map load asked for by Finish take effect, and the GameManager is
        // still found in the new scene.
        Run("1");
        Assert.Contains(SceneManager.GetActiveScene().name, Scenes.Maps);
        Assert.NotNull(Find("GameManager"));
    }

    [Fact]
    public void NetworkButtonsStartTheManagerInTheirMode()
    {
        Run("click Host");
        Assert.Equal("Host", NetworkManager.Singleton.mode);
        Run("click Server");
        Assert.Equal("Server", NetworkManager.Singleton.mode);
        Run("click Client");
        Assert.Equal("Client", NetworkManager.Singleton.mode);
    }

    [Fact]
    public void StartPoisonGameLoadsPoisonMap()
    {
        Run("click StartPoisonGame", "1");

        Assert.Equal("PoisonMap", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find("PressurePad"));
    }
}
