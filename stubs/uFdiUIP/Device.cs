// Stand-in for the uFdiUIP framework: the device model and the data control base.
using System;
using System.ComponentModel;
using System.Globalization;
using uFdiUIP.Core.Log;

namespace uFdiUIP.Core.Device
{
    /// <summary>
    /// Model of the connected device.
    /// </summary>
    public interface IDeviceModel
    {
        ILogger Logger { get; }
        object GetFormattedText(string formatter, object value, string format);
    }

    /// <summary>
    /// Device model that formats numbers with .NET format strings.
    /// </summary>
    public class DeviceModel : IDeviceModel
    {
        public DeviceModel(ILogger logger)
        {
            Logger = logger;
        }

        public ILogger Logger { get; private set; }

        //==========================================================================
        // FUNCTION: GetFormattedText
        //--------------------------------------------------------------------------
        /// <summary>
        ///    Gives a number, or a string that parses as one, as its text in the
        ///    given format; any other value comes back unchanged.
        /// </summary>
        //==========================================================================
        public object GetFormattedText(string formatter, object value, string format)
        {
            double number;
            if (double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float,
                                CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(format, CultureInfo.InvariantCulture);
            }
            return value;
        }
    }

    /// <summary>
    /// Base of the data controls: a plain class here, not a WPF control.
    /// </summary>
    public class DataControl : INotifyPropertyChanged
    {
        protected ILogger _Log;

        public event PropertyChangedEventHandler PropertyChanged;

        public DataControl()
        {
            _Log = new Logger();
        }
    }
}
