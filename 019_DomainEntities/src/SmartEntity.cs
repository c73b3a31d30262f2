/*
 * Pairs one SMART attribute name with its raw value, kept as text exactly as given.
 */
using Domain.Interfaces;

namespace Domain.Entities
{
    public class SmartEntity : ISmartEntity
    {
        public SmartEntity(SmartName name, string rawData)
        {
            Name = name;
            RawData = rawData;
        }

        public SmartName Name { get; }
        public string RawData { get; }
    }
}
