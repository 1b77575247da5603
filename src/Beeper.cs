/*
 * Implements IBeeper by calling NativeMethods.MessageBeep with a different fixed code for each of
 * its three alert sounds.
 */
using ObmeMex.Domain.Abstract;
using ObmeMex.Helpers;

namespace ObmeMex
{
	public class Beeper : IBeeper
	{

		public Beeper()
		{
		}

		#region IBeeper Members

		public void ExclamationBeep()
		{
			NativeMethods.MessageBeep(0x30);
		}

		public void QuestionBeep()
		{
			NativeMethods.MessageBeep(0x20);
		}

		public void StopBeep()
		{
			NativeMethods.MessageBeep(0x10);
		}

		#endregion
	}
}
