/*
 * Input validator that accepts only digits and builds a formatted phone number as they are typed.
 * It inserts the opening parenthesis, the closing parenthesis with a space, and the dash at fixed
 * lengths. The current text length selects which case appends the character, and the caret is
 * moved past what was added.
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
            Debug.Log("Trying to validate...");

            // Non-digits are rejected by returning the null character.
            if (ch < '0' || ch > '9')
                return (char)0;

            int length = text.Length;
            // Every case from 0 up to the length runs, but only the case equal to the length
            // changes text; pos ends as the value set by the last case matched.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        if (i == length)
                            text = "(" + ch;
                        pos = 2;
                        break;

                    case 1:
                        if (i == length)
                            text = text + ch;

                        pos = 2;
                        break;

                    case 2:
                        if (i == length)
                            text = text + ch;
                        pos = 3;
                        break;
                    case 3:
                        if (i == length)
                            text = text + ch + ") ";
                        pos = 6;
                        break;
                    case 4:
                        if (i == length)
                            text = text + ") " + ch;

                        pos = 7;
                        break;

                    case 5:
                        if (i == length)
                            text = text + " " + ch;
                        pos = 7;
                        break;

                    case 6:
                        if (i == length)
                            text = text + ch;
                        pos = 7;
                        break;

                    case 7:
                        if (i == length)
                            text = text + ch;
                        pos = 8;
                        break;

                    case 8:
                        if (i == length)
                            text = text + ch + "-";
                        pos = 10;
                        break;

                    case 9:
                        if (i == length)
                            text = text + "-" + ch;
                        pos = 11;
                        break;

                    case 10:
                        if (i == length)
                            text = text + ch;
                        pos = 11;
                        break;

                    case 11:
                        if (i == length)
                            text = text + ch;
                        pos = 12;
                        break;

                    case 12:
                        if (i == length)
                            text = text + ch;
                        pos = 13;
                        break;

                    case 13:
                        // From length 14 on, no case matches the length, so text is left unchanged
                        // while the digit is still returned and pos ends at 14.
                        if (i == length)
                            text = text + ch;
                        pos = 14;
                        break;
                }
            }
            return ch;
        }
    }
}
