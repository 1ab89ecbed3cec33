/*
 * Formats typed digits as "(XXX) XXX-XXXX", adding the brackets, space and dash as the text
 * reaches each length. Non-digits are rejected. The returned character is the accepted digit,
 * while the text and caret position are updated through the ref parameters.
 */
using System; 
using UnityEngine;

namespace TMPro
{
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            UnityEngine.Debug.Log("Trying to validate...");
            // Non-digits return '\0', so the text stays unchanged.
            if (ch < '0' || ch > '9') return '\0';

            int length = text.Length;

            // Runs every case from 0 up to the current length, but only the case equal to the
            // length appends text. The caret therefore ends at the value the last case run sets.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    // Empty text becomes "(5" and the caret moves to 2.
                    case 0:
                        if (i == length)
                            text = "(" + ch;
                        pos = 2;
                        break;
                    // Handles text that is only "(", which gets the digit appended.
                    case 1:
                        if (i == length)
                            text += ch;
                        pos = 2;
                        break;
                    case 2:
                        if (i == length)
                            text += ch;
                        pos = 3;
                        break;
                    // Example: "(55" becomes "(555) " and the caret moves to 6, after the space.
                    case 3:
                        if (i == length)
                            text += ch + ") ";
                        pos = 6;
                        break;
                    // Handles digits without the closing bracket: "(555" becomes "(555) 1".
                    case 4:
                        if (i == length)
                            text += ") " + ch;
                        pos = 7;
                        break;
                    // Handles a bracket without its space: "(555)" becomes "(555) 1".
                    case 5:
                        if (i == length)
                            text += " " + ch;
                        pos = 7;
                        break;
                    case 6:
                        if (i == length)
                            text += ch;
                        pos = 7;
                        break;
                    case 7:
                        if (i == length)
                            text += ch;
                        pos = 8;
                        break;
                    // Example: "(555) 12" becomes "(555) 123-" and the caret moves to 10.
                    case 8:
                        if (i == length)
                            text += ch + "-";
                        pos = 10;
                        break;
                    // Handles a missing dash: "(555) 123" becomes "(555) 123-4".
                    case 9:
                        if (i == length)
                            text += "-" + ch;
                        pos = 11;
                        break;
                    case 10:
                        if (i == length)
                            text += ch;
                        pos = 11;
                        break;
                    case 11:
                        if (i == length)
                            text += ch;
                        pos = 12;
                        break;
                    case 12:
                        if (i == length)
                            text += ch;
                        pos = 13;
                        break;
                    // The fourteenth character completes "(555) 123-4567", with the caret at 14.
                    case 13:
                        if (i == length)
                            text += ch;
                        pos = 14;
                        break;
                    // At length 14 or more, no case appends, and the caret stays at 14 from case
                    // 13.
                    default:
                        break;
                }
            }

            // The digit is returned even when the text is already full and nothing was appended.
            return ch;
        }
    }
}
