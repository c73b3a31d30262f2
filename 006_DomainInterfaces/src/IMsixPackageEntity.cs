/*
 * Identifies an MSIX package by name, publisher and version.
 */
using System;

namespace Domain.Interfaces
{
    public interface IMsixPackageEntity
    {
        string PackageName { get; set; }
        string Publisher { get; set; }
        Version Version { get; set; }
    }
}
