using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        /// <summary>
        /// Function to validate the entered character.
        /// </summary>
        /// <param name="text">Current text</param>
        /// <param name="pos">Position of editing caret.</param>
        /// <param name="ch">Character to be added.</param>
        /// <returns>The actual character that should be inserted.</returns>
        public override char Validate(ref string text, ref int pos, char ch)
        {
            // Check for digit characters
            if ((ch >= '0' && ch <= '9'))
            {
                // Accepted digits are appended to text and the caret advances by one.
                text += ch;
                ++pos;
                return ch;
            }

            // Returning char 0 rejects the character; text and pos stay unchanged.
            return (char)0;
        }
    }
}
