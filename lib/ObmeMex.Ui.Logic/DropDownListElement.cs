namespace ObmeMex.Ui.Logic
{
    /// <summary>An element of a settings drop-down list (ValueMember "Id", DisplayMember "Text").</summary>
    public class DropDownListElement
    {
        public DropDownListElement(int id, string text)
        {
            Id = id;
            Text = text;
        }

        public int Id { get; private set; }

        public string Text { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
