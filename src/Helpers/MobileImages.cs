/*
 * Names the image kinds a control can show: big and little variants for the clicked, default,
 * disabled and focused states, plus checked, unchecked and None.
 */
using System.Windows.Forms;
using ObmeMex.Domain.Abstract;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.WcfClient;
using ObmeMex.Presenters;
using ObmeMex.DAL.DataSource.SQLite;
using ObmeMex.DatabaseCreation.SQLite;
using ObmeMex.DAL;
using ObmeMex.Ui.Logic;
using ObmeMex.Initialization;

namespace ObmeMex.Helpers
{
	/// <summary>
	/// Типы картинок
	/// </summary>
	public enum MobileImages { None, BigClicked, BigDefault, BigDisabled,
								 BigFocused, LittleClicked, LittleDefault,
													 LittleDisabled,
													 LittleFocused, Checked, Unchecked }

}
