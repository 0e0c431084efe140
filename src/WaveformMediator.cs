using System;
using System.Windows;
using System.Windows.Controls;
using uFdiUIP.Core.Data;
using uFdiUIP.Core.Log;
using uFdiUIP.Core.UI;
using uFdiUIP.Core.UI.Mediators;

namespace LMTxxx_WaveformUIP.Control
{
	#region Waveform Mediator
	/// <summary>
	/// WaveformMediator
	/// </summary>
	class WaveformMediator : WidgetMediatorBase
	{
		/// <summary>
		/// Each mediator creates and owns its own WaveformUtility instance when it is constructed.
		/// Instances are not shared between mediators.
		/// </summary>
		private WaveformUtility _waveformUtilityObj = new WaveformUtility();

		/// <summary>
		/// Waveform Mediator
		/// </summary>
		/// <param name="name"></param>
		/// <param name="deviceWidget"></param>
		/// <param name="logger"></param>
		public WaveformMediator(string name, IWidgetController deviceWidget, ILogger logger) : base(name, deviceWidget, logger)
		{
		}

		/// <summary>
		/// On Device Value Changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="eventArgs"></param>
		public override void OnDeviceValueChanged(object sender, DataItemEventArgs eventArgs)
		{
			// Only the base handling runs here, so device value changes get no waveform-specific
			// reaction in this class.
			base.OnDeviceValueChanged(sender, eventArgs);
		}

		/// <summary>
		/// On Post Edit Action
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="eventArgs"></param>
		public override void OnPostEditAction(object sender, DataItemEventArgs eventArgs)
		{
			// Nothing happens unless the event args, the item, a non-empty item name and a user
			// value are all present. Any missing piece ends the call silently.
			if ((null != eventArgs) && (null != eventArgs.Item) && (!string.IsNullOrEmpty(eventArgs.Item.Name)) && (null != eventArgs.Item.UserValue))
			{
				if (null == _WidgetController)
					return;
			}
		}
	}
	#endregion
}
