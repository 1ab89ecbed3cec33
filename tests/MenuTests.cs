using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    static SkinManager Skins => Find("SkinManager").GetComponent<SkinManager>();
    static Sprite Preview(int i) => Find("Preview" + i).GetComponent<Image>().sprite;

    [Fact]
    public void DifferentNamesAreKeptOnThePrefabAndThePanelCloses()
    {
        Run("type P1Name Annabelle-Christina-Maria", "type P2Name Bob", "click NextButton");

        Assert.Equal("Annabelle-Christin", Skins.gameManager.p1Name);
        Assert.Equal("Bob", Skins.gameManager.p2Name);
        Assert.Null(Find("NamePanel"));
    }
}
