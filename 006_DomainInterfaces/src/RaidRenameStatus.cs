namespace Domain.Interfaces
{
    /// <summary>
    /// Raid rename status
    /// </summary>
    public enum RaidRenameStatus
    {
        /// <summary>
        /// Name input is valid
        /// </summary>
        NameValid = 0,
        /// <summary>
        /// Name input is invalid
        /// </summary>
        InvalidName,
        /// <summary>
        /// Raid name already exists
        /// </summary>
        NameAlreadyExists,
    }
}
