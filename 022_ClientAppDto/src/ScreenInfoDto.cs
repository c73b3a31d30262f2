/*
 * One screen's horizontal and vertical resolution, as doubles.
 */
namespace ClientApp.Dto
{
    public class ScreenInfoDto
    {
        public double HorizontalResolution { get; set; }

        public double VerticalResolution { get; set; }
    }
}
