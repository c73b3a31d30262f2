/*
 * Identifies an MSIX package by publisher, name and version. Unlike the other entities here its
 * properties have public setters, so holders can change them after construction.
 */
using System;
using Domain.Interfaces;

namespace Domain.Entities
{
    public class MsixPackageEntity : IMsixPackageEntity
    {
        public MsixPackageEntity(string publisher, string packageName, Version version)
        {
            Publisher = publisher;
            PackageName = packageName;
            Version = version;
        }

        public string PackageName { get; set; }
        public string Publisher { get; set; }
        public Version Version { get; set; }
    }
}
