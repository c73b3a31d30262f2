/*
 * Maps a braced GPT partition type GUID string to a PartitionType. Case is ignored because the
 * input is lowercased. Any unlisted GUID, including an empty string, gives Other.
 */
using System;

namespace SetupCore.DriverInjection;

public class PartitionTypeConverter
{
    public static PartitionType FromTypeGuid(string guid)
    {
        switch (guid.ToLower())
        {
            case "{de94bba4-06d1-4d40-a16a-bfd50179d6ac}": return PartitionType.WindowsRecovery;
            case "{ebd0a0a2-b9e5-4433-87c0-68b6b72699c7}": return PartitionType.BasicData;
            case "{c12a7328-f81f-11d2-ba4b-00a0c93ec93b}": return PartitionType.EfiSystem;
            case "{e3c9e316-0b5c-4db8-817d-f92df00215ae}": return PartitionType.MicrosoftReserved;
            default:
                return PartitionType.Other;
        }
    }
}
