namespace Velvotec.Libraries.Text
{
    /// <summary>
    /// A text as a list of its lines.
    /// </summary>
    public class TextModel : Velvotec.Libraries.Collections.List<TextLineModel>
    {
        public static explicit operator TextModel(string aText)
        {
            TextModel model = new TextModel();
            foreach (string line in aText.Lines()) { model.Add(line); }
            return model;
        }
    }
}
