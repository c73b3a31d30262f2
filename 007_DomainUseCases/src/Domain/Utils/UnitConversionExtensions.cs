using System;

namespace Domain.Utils
{
    /// <summary>
    /// Unit conversions shared by the use cases, view models and views. Data sizes use powers of
    /// 1024 (1 KB = 1024 bytes); temperatures convert between Celsius, Fahrenheit and Kelvin.
    /// </summary>
    public static class UnitConversionExtensions
    {
        private const double BytesInKb = 1024;
        private const double KelvinAtZeroCelsius = 273;

        public static double BytesToKb(this ulong bytes) => bytes / BytesInKb;

        public static double BytesToMb(this ulong bytes) => bytes.BytesToKb().KbToMb();

        public static double BytesToGb(this ulong bytes) => bytes.BytesToMb() / BytesInKb;

        public static double KbToMb(this double kilobytes) => kilobytes / BytesInKb;

        public static double MbToKb(this double megabytes) => megabytes * BytesInKb;

        public static double CelsiusToFahrenheit(this double celsius) => celsius * 9 / 5 + 32;

        public static double FahrenheitToCelsius(this double fahrenheit) => (fahrenheit - 32) * 5 / 9;

        public static double CelsiusToKelvin(this double celsius) => celsius + KelvinAtZeroCelsius;

        public static double KelvinToCelsius(this double kelvin) => kelvin - KelvinAtZeroCelsius;

        /// <summary>
        /// True when the two values differ by less than precision.
        /// </summary>
        public static bool EqualsPrecision(this double value, double other, double precision) => Math.Abs(value - other) < precision;
    }
}
