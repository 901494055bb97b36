// Stand-in for DevExpress.Utils.Svg.SvgImage (DevExpress WinForms): the text of an SVG image, which the stand-in does not draw.
using System;
using System.IO;

namespace DevExpress.Utils.Svg
{
    /// <summary>
    /// an svg image; the stand-in keeps its text
    /// </summary>
    [Serializable]
    public class SvgImage
    {
        public string Svg { get; private set; }

        public SvgImage(Stream stream)
        {
            Svg = new StreamReader(stream).ReadToEnd();
        }
    }
}
