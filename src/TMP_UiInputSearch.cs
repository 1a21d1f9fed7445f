using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies an exact, case-sensitive match from List into outputField.
/// </summary>
public class TMP_UiInputSearch : MonoBehaviour
{
    public TMP_InputField inputField; // Drag the TMP Input field
    public TextMeshProUGUI outputField; // Drag the Text Output
    public List<TextMeshProUGUI> List; // List of objects that have text match the input field

    public void OnInputChanged()
    {
        for (int i = 0; i < List.Count; i++)
        {
            // A non-match earlier in List writes "Error." first; a later match overwrites it. An
            // empty List leaves the output unchanged.
            if (List[i].text == inputField.text) // Work out which one the text in InputText matches to
            {
                outputField.text = List[i].text; // Send the text to the output
                break; // End the loop
            }
            else // Failsafe in case no match was found
            {
                outputField.text = "Error.";
            }
        }
    }
}
