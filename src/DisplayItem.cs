namespace ESRI.ArcGIS.JTXUI
{
    /// <summary>
    /// An item of a list or combo box: the text it shows, and the value it stands for.
    /// </summary>
    public class DisplayItem<T>
    {
        private readonly string m_text;

        public DisplayItem(string text, T value)
        {
            m_text = text;
            Value = value;
        }

        public T Value { get; private set; }

        public override string ToString()
        {
            return m_text;
        }
    }
}
