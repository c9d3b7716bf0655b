/*
 * Turns a System.Drawing.Font into named values and back. GetObjectData records the name, size,
 * style, unit and GDI settings, and SetObjectData reads the same keys to construct an equivalent
 * Font.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Text;

namespace Velvotec.Libraries.Runtimes.Serialization
{
    public class FontSerializationSurrogate : ISerializationSurrogate
    {
        public void GetObjectData(object anObject, SerializationInfo anInfo, StreamingContext aContext)
        {
            Font font = (Font)anObject;

            anInfo.AddValue("Name", font.Name);
            anInfo.AddValue("Size", font.Size);
            // The style is stored as enum text, so combined flags become "Bold, Italic".
            // Enum.Parse in SetObjectData accepts that comma-separated form.
            anInfo.AddValue("StyleString", font.Style.ToString());
            anInfo.AddValue("UnitString", font.Unit);
            anInfo.AddValue("GdiCharSet", font.GdiCharSet);
            anInfo.AddValue("GdiVerticalFont", font.GdiVerticalFont);
        }


        public object SetObjectData(object anObject, SerializationInfo anInfo, StreamingContext aContext, ISurrogateSelector aSelector)
        {
            string name = anInfo.GetString("Name");
            float size = anInfo.GetSingle("Size");
            string styleString = anInfo.GetString("StyleString");
            FontStyle fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), styleString);
            string graphicsUnitString = anInfo.GetString("UnitString");
            GraphicsUnit graphicsUnit = (GraphicsUnit)Enum.Parse(typeof(GraphicsUnit), graphicsUnitString);
            byte gdiCharSet = anInfo.GetByte("GdiCharSet");
            bool gdiVerticalFont = anInfo.GetBoolean("GdiVerticalFont");
        
            // A Font cannot be filled in after construction, so a new instance is returned and
            // anObject is ignored; the formatter uses the returned object.
            return new Font(name, size, fontStyle, graphicsUnit, gdiCharSet, gdiVerticalFont);
        }
    }
}
