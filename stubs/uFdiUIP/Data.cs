// Stand-in for the uFdiUIP framework: the data item base, its events and the read and write specifiers.
using System;
using System.ComponentModel;
using uFdiUIP.Core.Configuration;
using uFdiUIP.Core.Device;
using uFdiUIP.Core.Localization;
using uFdiUIP.Core.Log;
using uFdiUIP.DataTypes.DataValues;

namespace uFdiUIP.Core.Data
{
    /// <summary>
    /// A device variable as the host sees it.
    /// </summary>
    public interface IDataItem
    {
        string Name { get; }
        object UserValue { get; set; }
    }

    /// <summary>
    /// Arguments of the data item events.
    /// </summary>
    public class DataItemEventArgs : EventArgs
    {
        public delegate void DataItemHiddenEventDelegate(object sender, DataItemEventArgs eventArgs);
        public delegate void DataItemVisibleEventDelegate(object sender, DataItemEventArgs eventArgs);
        public delegate void DataItemEnabledEventDelegate(object sender, DataItemEventArgs eventArgs);
        public delegate void DataItemDisabledEventDelegate(object sender, DataItemEventArgs eventArgs);

        public DataItemEventArgs(IDataItem item)
        {
            Item = item;
        }

        public IDataItem Item { get; private set; }
    }

    /// <summary>
    /// A value read from the device.
    /// </summary>
    public class ReadResult
    {
        private readonly object _Value;

        public ReadResult(object value)
        {
            _Value = value;
        }

        public object GetValue()
        {
            return _Value;
        }
    }

    /// <summary>
    /// Names a variable to read from the device.
    /// </summary>
    public class ReadSpecifier
    {
        public ReadSpecifier(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// Names a variable and the value to write to the device.
    /// </summary>
    public class WriteSpecifier
    {
        public WriteSpecifier(string name, DataValue value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public DataValue Value { get; private set; }
    }

    /// <summary>
    /// Base of the data items: the user value, the device value and the hot flag.
    /// </summary>
    public class DataItemBase : INotifyPropertyChanged, IDisposable
    {
        #region MEMBER_VARIABLES
        protected ILogger _Log;
        protected VariableDefinition _Definition;
        protected IDeviceModel _Device;
        protected object _DeviceValue;
        protected object _UserValue;
        protected bool _TextChangeNotify = true;
        private bool _IsHot;
        #endregion // MEMBER_VARIABLES

        #region EVENTS
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<DataItemEventArgs> UserValueChanged;
        public event EventHandler<DataItemEventArgs> DeviceValueChanged;
        public event EventHandler<DataItemEventArgs> ReadCompleted;
        #endregion // EVENTS

        public DataItemBase(VariableDefinition definition, IDeviceModel device, IResourceProvider stringProvider, ILogger logger)
        {
            _Definition = definition;
            _Device = device;
            _Log = logger;
        }

        #region PROPERTIES
        public string Name
        {
            get { return _Definition.Name; }
        }

        public object Value
        {
            get { return _UserValue; }
            set { SetValue(value); }
        }

        public object DeviceValue
        {
            get { return _DeviceValue; }
            set
            {
                _DeviceValue = value;
                OnPropertyChanged("DeviceValue");
            }
        }

        public bool IsHot
        {
            get { return _IsHot; }
            set
            {
                _IsHot = value;
                OnPropertyChanged("IsHot");
            }
        }
        #endregion // PROPERTIES

        #region PUBLIC FUNCTIONS
        public virtual void SetValue(object value)
        {
            _UserValue = value;
            OnPropertyChanged("Value");
        }

        public void Dispose()
        {
            UserValueChanged = null;
            DeviceValueChanged = null;
            ReadCompleted = null;
        }
        #endregion // PUBLIC FUNCTIONS

        #region PROTECTED FUNCTIONS
        protected void OnPropertyChanged(string property)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        protected void OnUserValueChanged(object sender, DataItemEventArgs eventArgs)
        {
            if (null != UserValueChanged)
            {
                UserValueChanged(sender, eventArgs);
            }
        }

        protected void OnDeviceValueChanged(object sender, DataItemEventArgs eventArgs)
        {
            if (null != DeviceValueChanged)
            {
                DeviceValueChanged(sender, eventArgs);
            }
        }

        protected void OnReadCompleted(object sender, DataItemEventArgs eventArgs)
        {
            if (null != ReadCompleted)
            {
                ReadCompleted(sender, eventArgs);
            }
        }
        #endregion // PROTECTED FUNCTIONS
    }
}
