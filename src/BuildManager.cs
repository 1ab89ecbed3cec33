/*
 * Lets the player place platforms: a UI call to PlatformSmall or PlatformMedium spawns copies of
 * the matching array entries at the mouse and sets selected, Update then keeps moving the last
 * copy to the cursor, and Fire1 clears selected. Pressing R while selected adds 90 degrees to
 * rot, which only affects platforms spawned by later calls.
 */
using UnityEngine;

public class BuildManager : MonoBehaviour
{
    /// <summary>
    /// Entries are matched by whether their names contain SmallPlatform or MediumPlatform; every
    /// match is used and none is required.
    /// </summary>
    public GameObject[] objects;
    private GameObject platform;
    private float rot = 0;
    public bool selected;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (selected == true) {
            for (int i = 0; i < objects.Length; i++){
                if (objects[i].name.Contains("SmallPlatform")) {
                    Vector3 spawnLocationS = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    platform.transform.position = spawnLocationS;
                }
                if (objects[i].name.Contains("MediumPlatform")) {
                    Vector3 spawnLocationM = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    platform.transform.position = spawnLocationM;
                }

            }
        }
        if (selected == true && Input.GetKeyDown(KeyCode.R)) {
            rot += 90;
        }
        if (selected == true && Input.GetButtonDown("Fire1")) {
            selected = false;
        }
    }
    public void PlatformSmall() {
        //lock in the small platform as active
        selected = true;
        for (int i = 0; i < objects.Length; i++) {
            if (objects[i].name.Contains("SmallPlatform")) {
                //spawn it
                Vector3 spawnLocation = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Uses the rotation accumulated so far; rot is never wrapped, so it keeps growing
                // past 360.
                platform = Instantiate(objects[i], spawnLocation, Quaternion.Euler(0f,0f,rot));
            }
        }

    }

    public void PlatformMedium()
    {
        //lock in the medium platform as active
        selected = true;
        for (int i = 0; i < objects.Length; i++) {
            if (objects[i].name.Contains("MediumPlatform")) {
                //spawn it
                Vector3 spawnLocation = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                platform = Instantiate(objects[i], spawnLocation, Quaternion.Euler(0f,0f,rot));

            }
        }
    }
}
