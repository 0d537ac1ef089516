/*
 * Tests that FluidKeyboard raises OK only when its IKeyboardValidator accepts the edit text, that
 * a warning needs a second OK on the same text, and that disabled action buttons raise nothing.
 * Keys are found among the keyboard's FluidButton children by their text.
 */
using System;
using System.Linq;
using MobileUI;
using Xunit;

namespace Tests.MobileUI
{
    public class FluidKeyboardTests
    {
        /// <summary>
        /// Rejects text shorter than three characters, and warns on "root" while still accepting
        /// it.
        /// </summary>
        class MinimumLength : IKeyboardValidator
        {
            public bool Validate(string text, out string errorString, out string warningString)
            {
                errorString = text.Length < 3 ? "too short" : null;
                warningString = text == "root" ? "unusual name" : null;
                return errorString == null;
            }
        }

        static FluidButton Key(FluidKeyboard keyboard, string text)
        {
            // First throws if no button has that text, for example when the action label differs
            // from the one passed to InputText.
            return keyboard.Controls.OfType<FluidButton>().First(b => b.Text == text);
        }

        [Fact]
        public void OkIsRaisedOnlyForTextTheValidatorAccepts()
        {
            FluidKeyboard keyboard = new FluidKeyboard();
            int ok = 0;
            keyboard.OK += delegate { ok++; };
            // "ab" fails the length rule, so the first SAVE tap raises nothing.
            keyboard.InputText(KeyboardMode.Alphabetic, "Enter user name", "ab", new MinimumLength(), "SAVE");

            Touch.Tap(Key(keyboard, "SAVE"), 5, 5);
            Assert.Equal(0, ok);

            Touch.Tap(Key(keyboard, "c"), 5, 5);
            Touch.Tap(Key(keyboard, "SAVE"), 5, 5);
            Assert.Equal(1, ok);
            Assert.Equal("abc", keyboard.EditText);

            // A warning is shown first; a second OK on the same text accepts it.
            keyboard.InputText(KeyboardMode.Alphabetic, "Enter user name", "roo", new MinimumLength(), "OK");
            Touch.Tap(Key(keyboard, "t"), 5, 5);
            Touch.Tap(Key(keyboard, "OK"), 5, 5);
            Assert.Equal(1, ok);
            Touch.Tap(Key(keyboard, "OK"), 5, 5);
            Assert.Equal(2, ok);

            // After this call even a second tap on accepted text raises nothing.
            keyboard.DisableActionButtons();
            Touch.Tap(Key(keyboard, "OK"), 5, 5);
            Assert.Equal(2, ok);
        }
    }
}
