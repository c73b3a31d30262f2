/*
 * Partition record for telemetry: size, block size and starting offset as doubles, nullable boot
 * flags, a name, and whether its type is GPT.
 */
namespace ClientApp.Dto
{
    public class PartitionDto
    {
        public double Size { get; set; }

        public bool? Bootable { get; set; }

        public bool? BootPartition { get; set; }

        public string Name { get; set; }

        public bool TypeIsGpt { get; set; }

        public double BlockSize { get; set; }

        public double StartingOffset { get; set; }
    }
}
