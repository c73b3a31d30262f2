namespace Domain.Interfaces
{
    /// <summary>
    /// Temperature type.
    /// </summary>
    public enum TemperatureUnit
    {
        /// <summary>
        /// Temperature in Celsius.
        /// </summary>
        [Localization("TempC")]
        Celsius,
        /// <summary>
        /// Temperature in Fahrenheit.
        /// </summary>
        [Localization("TempF")]
        Fahrenheit,
    }
}
