/*
 * Accepts only the characters 0–9, appending each to the end of the text and moving the caret on
 * by one. Any other character returns '\0', which rejects it.
 */
using System;
using UnityEngine;

namespace TMPro
{
    [Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                text += ch.ToString();
                pos += 1;
                return ch;
            }

            return '\0';
        }
    }
}
