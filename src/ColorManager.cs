/*
 * Holds the two players' colour choices: UI buttons without the 2 suffix set player one's colour
 * name and preview image, those with it set player two's. The preview images are what ColorLoader
 * reads later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, not Awake, so readers in another object's Awake or Start may still see
    /// null.
    /// </summary>
    public static ColorManager instance;
    public Image image;
    public Image image2;
    public Image orangeImage;
    private string selectedColor;
    private string selectedColor2;


    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // Defaults name red and blue, but the image colours keep whatever they had until a button
        // is pressed.
        selectedColor = "Red";
        selectedColor2 = "Blue";
    }

    public void RedButton(){
        selectedColor = "Red";
        image.color = Color.red;
    }

    public void BlueButton() {
        selectedColor = "Blue";
        image.color = Color.blue;
    }
    public void GreenButton() {
        selectedColor = "Green";
        image.color = Color.green;
    }
    public void YellowButton() {
        selectedColor = "Yellow";
        image.color = Color.yellow;
    }
    public void OrangeButton() {
        selectedColor = "Orange";
        // Orange is copied from orangeImage, which must be assigned for both orange buttons.
        image.color = orangeImage.color;
    }
    public void PurpleButton() {
        selectedColor = "Purple";
        image.color = Color.magenta;
    }

    public void RedButton2() {
        selectedColor2 = "Red";
        image2.color = Color.red;
    }

    public void BlueButton2() {
        selectedColor2 = "Blue";
        image2.color = Color.blue;
    }
    public void GreenButton2() {
        selectedColor2 = "Green";
        image2.color = Color.green;
    }
    public void YellowButton2() {
        selectedColor2 = "Yellow";
        image2.color = Color.yellow;
    }
    public void OrangeButton2() {
        selectedColor2 = "Orange";
        image2.color = orangeImage.color;
    }
    public void PurpleButton2() {
        selectedColor2 = "Purple";
        image2.color = Color.magenta;
    }
}
