/*
 * Shows both dropdowns' selected indices in the text label when the button handler runs, or an
 * error message instead.
 */
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI; 

public class DropdownSample : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;

    [SerializeField]
    private TMP_Dropdown dropdownWithoutPlaceholder;

    [SerializeField]
    private TMP_Dropdown dropdownWithPlaceholder;

    public void OnButtonClick()
    {
        // Only a negative index on the placeholder dropdown shows the error. The other dropdown's
        // value is printed unchecked.
        text.text = dropdownWithPlaceholder.value > -1
            ? "Selected values:\n" + dropdownWithoutPlaceholder.value + " - " + dropdownWithPlaceholder.value
            : "Error: Please make a selection";
    }
}
