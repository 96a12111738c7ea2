namespace EvroDex.Core
{
    /// <summary>
    /// The result of a password validation.
    /// </summary>
    public enum PasswordValidationState
    {
        /// <summary>
        /// Unchecked.
        /// </summary>
        Unchecked,
        /// <summary>
        /// The password is correct.
        /// </summary>
        Checked,
        /// <summary>
        /// The password is incorrect.
        /// </summary>
        Incorrect,
    }
}
