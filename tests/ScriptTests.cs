/*
 * Builds scripts onto fresh GameObjects and calls them directly, running frames only where Unity
 * defers work.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The scripts that no scene holds, driven through the stand-in's frames.
/// </summary>
public class ScriptTests : Play
{
    [Fact]
    public void TakeDamageLowersHealthAndDestroysThePlayerAtZero()
    {
        var health = new GameObject("Player").AddComponent<PlayerHealth>();
        health.TakeDamage(40);
        Run("1");
        // 40 damage leaves 60, so health starts at 100, and the next 60 reaches zero and destroys
        // the object.
        Assert.Equal(60, health.health);
        // A frame is run before each check because Destroy is deferred; the bool test uses Unity's
        // destroyed-object check.
        Assert.True(health);

        health.TakeDamage(60);
        Run("1");
        Assert.False(health);
    }

    [Fact]
    public void TheDropdownSampleShowsBothValuesOrAnErrorWithoutASelection()
    {
        var sample = new GameObject("Sample").AddComponent<DropdownSample>();
        var text = new GameObject("Text").AddComponent<TextMeshProUGUI>();
        var plain = new GameObject("Plain").AddComponent<TMP_Dropdown>();
        var placeholder = new GameObject("Placeholder").AddComponent<TMP_Dropdown>();
        foreach (var (field, value) in new (string, object)[] { ("text", text), ("dropdownWithoutPlaceholder", plain), ("dropdownWithPlaceholder", placeholder) })
        {
            // The three fields are non-public, so reflection sets them on the sample.
            typeof(DropdownSample).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sample, value);
        }
        (plain.value, placeholder.value) = (2, 0);

        sample.OnButtonClick();
        Assert.Equal("Selected values:\n2 - 0", text.text);
        // A value of -1 on the placeholder dropdown counts as no selection and gives the error
        // text.
        placeholder.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
    }

    [Fact]
    public void TheDigitValidatorAppendsDigitsAndRefusesTheRest()
    {
        string text = "12";
        int pos = 2;
        var validator = new TMP_DigitValidator();

        // A refused character returns '\0' and leaves both text and position unchanged.
        Assert.Equal('\0', validator.Validate(ref text, ref pos, 'x'));
        Assert.Equal('3', validator.Validate(ref text, ref pos, '3'));
        Assert.Equal(("123", 3), (text, pos));
    }

    [Fact]
    public void ThePhoneValidatorFormatsTenDigitsAndRefusesOthers()
    {
        string text = "";
        int pos = 0;
        var validator = new TMP_PhoneNumberValidator();
        foreach (char digit in "55512345678")
        {
            // Eleven digits are each returned, but only ten are kept in the text.
            Assert.Equal(digit, validator.Validate(ref text, ref pos, digit));
        }
        Assert.Equal('\0', validator.Validate(ref text, ref pos, '-'));
        // Those ten digits become "(555) 123-4567", 14 characters with the caret at the end; '-'
        // is refused.
        Assert.Equal(("(555) 123-4567", 14), (text, pos));
    }
}
