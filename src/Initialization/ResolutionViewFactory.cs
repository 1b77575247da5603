/*
 * Returns a view-state factory for the screen size. Exactly 240x320 and exactly 480x640 get their
 * own factories. Any other size falls back to the 240x320 factory, so a non-null settingsFactory
 * always yields a factory.
 */
using System;
using System.Drawing;
using ObmeMex.Domain.Settings;
using ObmeMex.Views.Resolution240x320;

namespace ObmeMex.Initialization
{
	public static class ResolutionViewFactory
	{
		public static IViewStateFactory Create(Size size, ISettingsFactory settingsFactory)
		{
			if(settingsFactory == null)
				throw new ArgumentNullException("settingsFactory");
			
			// Width and height must both match. A 320x240 size matches neither branch and takes
			// the default.
			if (size.Width == 240 && size.Height == 320)
				return new Views.Resolution240x320.ViewStateFactory(settingsFactory);

			if (size.Width == 480 && size.Height == 640)
				return new Views.Resolution480x640.ViewStateFactory(settingsFactory);

			return CreateDefaultVsf(settingsFactory);
		}

		private static IViewStateFactory CreateDefaultVsf(ISettingsFactory settingsFactory)
		{
			return new Views.Resolution240x320.ViewStateFactory(settingsFactory);
		}
	}
}
