// Stand-in for DevExpress.Utils.Svg.SvgImage (DevExpress WinForms): a plain placeholder for an SVG image.
namespace DevExpress.Utils.Svg
{
    /// <summary>
    /// an svg image; the stand-in holds no drawing
    /// </summary>
    public class SvgImage
    {
    }
}
