/*
 * Checks that the TextMeshPro phone validator accepts only digits one at a time and formats ten of
 * them as (123) 456-7890, leaving the caret at 14.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class TelefonTests : Welt
{
    [Fact]
    public void DigitsTypedOneByOneBecomeAPhoneNumberAndOtherCharactersAreRefused()
    {
        var validator = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
        string text = "";
        int pos = 0;
        foreach (char c in "123a456-7890")
        {
            char result = validator.Validate(ref text, ref pos, c);
            Assert.Equal(char.IsDigit(c) ? c : (char)0, result);
        }
        Assert.Equal("(123) 456-7890", text);
        Assert.Equal(14, pos);
    }
}
