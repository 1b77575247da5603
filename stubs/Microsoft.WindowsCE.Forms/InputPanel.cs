// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the soft input panel (on-screen keyboard) of Windows CE.
// This machine has a real keyboard and no soft input panel, so switching it on or off only records the state.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        public InputPanel(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        /// <summary>Whether the soft input panel is shown.</summary>
        public bool Enabled { get; set; }
    }
}
