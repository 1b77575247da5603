/*
 * Wraps a list item for display in message forms, refusing a null item and exposing its text by
 * reading it from the wrapped item.
 */
using System;
using System.Windows.Forms;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Views.MessageForms
{
    public class DisplayItem
    {
        public IListItem ListItem { get; private set; }

        public string Text
        {
            get { return ListItem.Text; }
        }

        public DisplayItem(IListItem listItem)
        {
            if (listItem == null)
            {
                throw new ArgumentNullException("listItem");
            }
            ListItem = listItem;
        }
    }
}
