/*
 * Applies the colours picked in ColorManager's two preview images to the two players' four shapes
 * each, once, when this object wakes. Player one's shapes take image and player two's take image2.
 */
using UnityEngine;

public class ColorLoader : MonoBehaviour
{
    SpriteRenderer circleR1;
    SpriteRenderer squareR1;
    SpriteRenderer triangleR1;
    SpriteRenderer starR1;

    SpriteRenderer circleR2;
    SpriteRenderer squareR2;
    SpriteRenderer triangleR2;
    SpriteRenderer starR2; 
    private void Awake() {
        // Needs a ShapeManager on an object tagged ShapeManager and ColorManager.instance already
        // set, which happens in ColorManager's Start, so that Start must have run before this
        // Awake; otherwise these lookups throw.
        ShapeManager shapeManager = GameObject.FindGameObjectWithTag("ShapeManager").GetComponent<ShapeManager>();

        circleR1 = shapeManager.circle.GetComponent<SpriteRenderer>();
        squareR1 = shapeManager.square.GetComponent<SpriteRenderer>();
        triangleR1 = shapeManager.triangle.GetComponent<SpriteRenderer>();
        starR1 = shapeManager.star.GetComponent<SpriteRenderer>();

        circleR2 = shapeManager.circle2.GetComponent<SpriteRenderer>();
        squareR2 = shapeManager.square2.GetComponent<SpriteRenderer>();
        triangleR2 = shapeManager.triangle2.GetComponent<SpriteRenderer>();
        starR2 = shapeManager.star2.GetComponent<SpriteRenderer>();

        circleR1.color = ColorManager.instance.image.color;
        squareR1.color = ColorManager.instance.image.color;
        triangleR1.color = ColorManager.instance.image.color;
        starR1.color = ColorManager.instance.image.color;

        circleR2.color = ColorManager.instance.image2.color;
        squareR2.color = ColorManager.instance.image2.color;
        triangleR2.color = ColorManager.instance.image2.color;
        starR2.color = ColorManager.instance.image2.color;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
