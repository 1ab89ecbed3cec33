/*
 * Runs the pre-game setup screen: players enter two distinct names, cycle eight preview images
 * through sprite lists, then press finish. Player 1 owns previews 1 to 4 and player 2 owns
 * previews 5 to 8. Start makes lists 5 to 8 the same list objects as lists 1 to 4, so both players
 * pick from one sprite pool per shape. FinishButton copies the previews onto the selectedSkin
 * objects that ShapeManager reads, tints ShapeManager's templates with the two ColorManager
 * colours and loads a map scene.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class SkinManager : MonoBehaviour {
    public static SkinManager instance;
    public ShapeManager shapeManager;
    public GameManager gameManager;

    /// <summary>
    /// Player 1's sprite choices for each shape slot. Each list must be non-empty: with zero
    /// entries no index is valid, and the indexer throws.
    /// </summary>
    public List<Sprite> skins1 = new List<Sprite>();
    public List<Sprite> skins2 = new List<Sprite>();
    public List<Sprite> skins3 = new List<Sprite>();
    public List<Sprite> skins4 = new List<Sprite>();
    /// <summary>
    /// Private and replaced in Start, so the lists created here are dropped.
    /// </summary>
    private List<Sprite> skins5 = new List<Sprite>();
    private List<Sprite> skins6 = new List<Sprite>();
    private List<Sprite> skins7 = new List<Sprite>();
    private List<Sprite> skins8 = new List<Sprite>();

    /// <summary>
    /// Index of the sprite shown in each preview; it starts at 0 and wraps within its list.
    /// </summary>
    private int count1;
    private int count2;
    private int count3;
    private int count4;
    private int count5;
    private int count6;
    private int count7;
    private int count8;

    /// <summary>
    /// Preview images that the arrow buttons update; FinishButton reads their current sprites.
    /// </summary>
    public Image sr1;
    public Image sr2;
    public Image sr3;
    public Image sr4;
    public Image sr5;
    public Image sr6;
    public Image sr7;
    public Image sr8;

    /// <summary>
    /// Objects whose SpriteRenderer sprites carry the final choices to ShapeManager.Start.
    /// </summary>
    public GameObject selectedSkin1;
    public GameObject selectedSkin2;
    public GameObject selectedSkin3;
    public GameObject selectedSkin4;
    public GameObject selectedSkin5;
    public GameObject selectedSkin6;
    public GameObject selectedSkin7;
    public GameObject selectedSkin8;

    public GameObject namePanel;

    private SpriteRenderer circleR1;
    private SpriteRenderer squareR1;
    private SpriteRenderer triangleR1;
    private SpriteRenderer starR1;

    private SpriteRenderer circleR2;
    private SpriteRenderer squareR2;
    private SpriteRenderer triangleR2;
    private SpriteRenderer starR2;

    public TMP_InputField p1Field;
    public TMP_InputField p2Field;

    public TextMeshProUGUI nameErrorText;

    void Start() {
        instance = this;
        // This is a reference assignment: afterwards skins5 and skins1 are one list, so a sprite
        // added to either shows up for both players.
        skins5 = skins1;
        skins6 = skins2;
        skins7 = skins3;
        skins8 = skins4;
        // Limits each typed name to 18 characters.
        p1Field.characterLimit = 18;
        p2Field.characterLimit = 18;
    }

    public void FinishButton() {
        // Previews 1 to 4 map to player 1's circle, square, triangle and star in the order
        // ShapeManager.Start reads selectedSkin1 to 4; previews 5 to 8 do the same for player 2.
        selectedSkin1.GetComponent<SpriteRenderer>().sprite = sr1.sprite;
        selectedSkin2.GetComponent<SpriteRenderer>().sprite = sr2.sprite;
        selectedSkin3.GetComponent<SpriteRenderer>().sprite = sr3.sprite;
        selectedSkin4.GetComponent<SpriteRenderer>().sprite = sr4.sprite;

        selectedSkin5.GetComponent<SpriteRenderer>().sprite = sr5.sprite;
        selectedSkin6.GetComponent<SpriteRenderer>().sprite = sr6.sprite;
        selectedSkin7.GetComponent<SpriteRenderer>().sprite = sr7.sprite;
        selectedSkin8.GetComponent<SpriteRenderer>().sprite = sr8.sprite;

        // Takes the renderers of ShapeManager's templates, so every later instance of a shape
        // starts with the player's colour.
        circleR1 = shapeManager.circle.GetComponent<SpriteRenderer>();
        squareR1 = shapeManager.square.GetComponent<SpriteRenderer>();
        triangleR1 = shapeManager.triangle.GetComponent<SpriteRenderer>();
        starR1 = shapeManager.star.GetComponent<SpriteRenderer>();

        circleR2 = shapeManager.circle2.GetComponent<SpriteRenderer>();
        squareR2 = shapeManager.square2.GetComponent<SpriteRenderer>();
        triangleR2 = shapeManager.triangle2.GetComponent<SpriteRenderer>();
        starR2 = shapeManager.star2.GetComponent<SpriteRenderer>();

        // Player 1's four shapes all take ColorManager.image's colour; player 2's shapes take
        // image2's colour below.
        circleR1.color = ColorManager.instance.image.color;
        squareR1.color = ColorManager.instance.image.color;
        triangleR1.color = ColorManager.instance.image.color;
        starR1.color = ColorManager.instance.image.color;

        circleR2.color = ColorManager.instance.image2.color;
        squareR2.color = ColorManager.instance.image2.color;
        triangleR2.color = ColorManager.instance.image2.color;
        starR2.color = ColorManager.instance.image2.color;

        // Runs last, after the skins and colours are stored.
        RandomMap();
    }

    public void RandomMap() {
        foreach(string map in gameManager.maps) {
            // The integer Random.Range excludes its upper bound, so with five maps the index runs
            // from 0 to 4.
            SceneManager.LoadScene(gameManager.maps[UnityEngine.Random.Range(0, gameManager.maps.Length)]);
        }
    }

    public void NextButton() {
        // String.Equals compares exactly. Names that differ only in case pass, and two empty
        // fields count as equal and are rejected.
        if(p1Field.text.Equals(p2Field.text)) {
            // Shows the error and keeps the panel open; no name is stored.
            nameErrorText.gameObject.SetActive(true);
        } else {
            gameManager.p1Name = p1Field.text;
            gameManager.p2Name = p2Field.text;
            namePanel.SetActive(false);
        }
    }

    #region Player1 Buttons
    /// <summary>
    /// Steps forward: with three sprites, count1 goes from 2 to 3, equals Count and wraps to 0.
    /// </summary>
    public void LeftButton1() {
        count1++;
        if(count1 == skins1.Count) {
            count1 = 0;
        }
        sr1.sprite = skins1[count1];
    }

    /// <summary>
    /// Steps back: count1 goes from 0 to -1 and wraps to Count - 1, the last sprite.
    /// </summary>
    public void RightButton1() {
        count1--;
        if (count1 < 0) {
            count1 = skins1.Count - 1;
        }
        sr1.sprite = skins1[count1];
    }

    /// <summary>
    /// Same wrap as the slot 1 buttons, for preview 2.
    /// </summary>
    public void LeftButton2() {
        count2++;
        if(count2 == skins2.Count) {
            count2 = 0;
        }
        sr2.sprite = skins2[count2];
    }

    public void RightButton2() {
        count2--;
        if (count2 < 0) {
            count2 = skins2.Count - 1;
        }
        sr2.sprite = skins2[count2];
    }

    public void LeftButton3() {
        count3++;
        if(count3 == skins3.Count) {
            count3 = 0;
        }
        sr3.sprite = skins3[count3];
    }

    public void RightButton3() {
        count3--;
        if (count3 < 0) {
            count3 = skins3.Count - 1;
        }
        sr3.sprite = skins3[count3];
    }

    public void LeftButton4() {
        count4++;
        if(count4 == skins4.Count) {
            count4 = 0;
        }
        sr4.sprite = skins4[count4];
    }

    public void RightButton4() {
        count4--;
        if (count4 < 0) {
            count4 = skins4.Count - 1;
        }
        sr4.sprite = skins4[count4];
    }
    #endregion

    #region Player2 Buttons
    /// <summary>
    /// Player 2's buttons read skins5 to skins8, which are player 1's lists, but they keep their
    /// own counters, so each player's choices move independently.
    /// </summary>
    public void LeftButton5() {
        count5++;
        if(count5 == skins5.Count) {
            count5 = 0;
        }
        sr5.sprite = skins5[count5];
    }

    public void RightButton5() {
        count5--;
        if (count5 < 0) {
            count5 = skins5.Count - 1;
        }
        sr5.sprite = skins5[count5];
    }

    public void LeftButton6() {
        count6++;
        if(count6 == skins6.Count) {
            count6 = 0;
        }
        sr6.sprite = skins6[count6];
    }

    public void RightButton6() {
        count6--;
        if (count6 < 0) {
            count6 = skins6.Count - 1;
        }
        sr6.sprite = skins6[count6];
    }

    public void LeftButton7() {
        count7++;
        if(count7 == skins7.Count) {
            count7 = 0;
        }
        sr7.sprite = skins7[count7];
    }

    public void RightButton7() {
        count7--;
        if (count7 < 0) {
            count7 = skins7.Count - 1;
        }
        sr7.sprite = skins7[count7];
    }

    public void LeftButton8() {
        count8++;
        if(count8 == skins8.Count) {
            count8 = 0;
        }
        sr8.sprite = skins8[count8];
    }

    public void RightButton8() {
        count8--;
        if (count8 < 0) {
            count8 = skins8.Count - 1;
        }
        sr8.sprite = skins8[count8];
    }
    #endregion
}
