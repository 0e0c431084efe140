using System;
using System.Linq;

using uFdiUIP.DataTypes;
using uFdiUIP.DataTypes.DataValues;
using uFdiUIP.Core.Configuration;
using uFdiUIP.Core.Util;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Device;
using uFdiUIP.Core.Log;
using uFdiUIP.Core.Localization;
using uFdiUIP.Core.Data;


namespace LMTxxx_WaveformUIP.Control
{
    /// <summary>
    /// A device variable holding a user-edited value, the last device value, and an IsHot flag set
    /// while the two differ.
    /// </summary>
    public class DataItem : DataItemBase, IDataItem, IDisposable
    {
        #region MEMBER_VARIABLES
        protected OperationMode _OperationMode;
        protected string _Text = string.Empty;
        #endregion // MEMBER_VARIABLES

        #region EVENTS
        private DataItemEventArgs.DataItemHiddenEventDelegate _DataItemHidden = null;
        private DataItemEventArgs.DataItemVisibleEventDelegate _DataItemVisible =null;
        private DataItemEventArgs.DataItemEnabledEventDelegate _DataItemEnabled = null;
        private DataItemEventArgs.DataItemDisabledEventDelegate _DataItemDisabled = null;

        public event DataItemEventArgs.DataItemHiddenEventDelegate DataItemHidden
        {
            add
            {
                _DataItemHidden += value;
            }
            remove
            {
                _DataItemHidden -= value;
            }
        }

        public event DataItemEventArgs.DataItemVisibleEventDelegate DataItemVisible
        {
            add
            {
                _DataItemVisible += value;
            }
            remove
            {
                _DataItemVisible -= value;
            }
        }

        public event DataItemEventArgs.DataItemEnabledEventDelegate DataItemEnabled
        {
            add
            {
                _DataItemEnabled += value;
            }
            remove
            {
                _DataItemEnabled -= value;
            }
        }

        public event DataItemEventArgs.DataItemDisabledEventDelegate DataItemDisabled
        {
            add
            {
                _DataItemDisabled += value;
            }
            remove
            {
                _DataItemDisabled -= value;
            }
        }
        #endregion //EVENTS

        #region CONSTRUCTORS
        //-----------------------------------------------------------------
        ///
        /// <summary>
        ///    Constructor
        /// </summary>
        ///
        //-----------------------------------------------------------------


        public DataItem(VariableDefinition dataItemDefinition, IDeviceModel device, IResourceProvider stringProvider, ILogger logger, OperationMode operationMode)
            : base(dataItemDefinition, device, stringProvider, logger)
        {
            _Log = logger;
            _OperationMode = operationMode;
        }


        #endregion // CONSTRUCTORS

        #region PUBLIC FUNCTIONS

        //==========================================================================
        // FUNCTION: Text
        //--------------------------------------------------------------------------
        ///
        /// <summary>
        ///    To get the Formatted Text if Value is Valid, else returns the invalid value.
        /// </summary>
        //==========================================================================
        public virtual String Text
        {
            get
            {
                // Leaves the previous _Text in place when Value is null.
                GetFormatedText();
                return _Text;
            }
            set
            {
                // False only inside SetValue, so property-change notifications raised there cannot
                // feed back into SetUserValue.
                if (_TextChangeNotify)
                {
                    SetUserValue(value);
                }
            }
        }

        public object UserValue
        {
            get
            {
                return Value;
            }
            set
            {
                SetUserValue(value);
            }
        }

        public object OldValue
        {
            get;
            set;
        }
        public string ValidationError
        {
            get;
            set;
        }
        //==========================================================================
        // FUNCTION: GetFormatedText
        //------------------------------------------------------------------
        /// <summary>
        /// Function to create the local variable _Text 
        /// using the property Value
        /// </summary>   
        //=========================================================================
        public virtual void GetFormatedText()
        {
            if (null == Value)
            {
                return;
            }
            else
                _Text = Value.ToString();
        }
        //==========================================================================
        // Function: SetUserValue
        //--------------------------------------------------------------------------
        ///
        /// <summary>
        ///   This method sets the UserValue (the value to be written to device).
        /// </summary>
        ///
        //==========================================================================
        public virtual void SetUserValue(object value)
        {
            if(null == _Definition)
            {
                _Log.Error("DataItem :: SetUserValue : Definition is Null.");
                return;
            }

            if (((null == value) || (String.IsNullOrEmpty(value.ToString())))
                && (_Definition.DataType != "String"))
            {

                _Log.Error("DataItem :: SetUserValue : UserValue is Null");
                return;
            }
                      
            OldValue = _DeviceValue;
            SetFormatedValue(value);
 
            ValueComparer valueCompare = new ValueComparer(_Definition.DataType, _Log);
            IsHot =  (0 != valueCompare.Comapre(_DeviceValue, Value));

            //Trigger an event to let subscribers know a new value has been set.
            OnUserValueChanged(this, new DataItemEventArgs(this));
        }

        //==========================================================================
        // Function: SetUserChangedValue
        //--------------------------------------------------------------------------
        ///
        /// <summary>
        ///   This method is Override to process the any value changed after dataload and need to invoke device attribute.
        /// </summary>
        ///
        //==========================================================================
        public virtual void SetUserChangedValue(object value)
        {

            //Trigger an event to let subscribers know a new value has been set.
            OnUserValueChanged(this, new DataItemEventArgs(this));
        }

        //==========================================================================
        // Function: SetFormatedValue
        //--------------------------------------------------------------------------
        ///
        /// <summary>
        ///   This method set the Formatted value of the UserValue 
        /// </summary>
        ///
        //==========================================================================
        public void SetFormatedValue(object userValue)
        {
            if ((null == _Definition) || (null == _Device))
            {
                return;
            }

            if (!String.IsNullOrEmpty(_Definition.DisplayFormat))
            {
                Value = _Device.GetFormattedText(
                         _Definition.Formatter,
                         userValue,
                         _Definition.DisplayFormat
                         );
            }
            else if (!String.IsNullOrEmpty(_Definition.DynamicPrecision))
            {
                Value = _Device.GetFormattedText(
                         _Definition.Formatter,
                         userValue,
                         _Definition.DynamicPrecision
                         );
            }
            else
            {
                Value = userValue;
            }
        }


        //==========================================================================
        //
        // dataItemEvent functionality
        //
        //==========================================================================

        //==========================================================================
        // FUNCTION: OnDataItemHidden
        //--------------------------------------------------------------------------
        ///
        /// <summary>
        ///    If DataItemHidden event callbacks are installed, chain to them.
        ///    No-op if the event callback is null
        /// </summary>
        ///
        //==========================================================================
        protected void OnDataItemHidden()
        {
            if (_DataItemHidden != null)
            {
                _DataItemHidden(this, new DataItemEventArgs(this));
            }
        }

        //==========================================================================
        // FUNCTION: OnDataItemVisible
        //--------------------------------------------------------------------------
        ///
        /// <summary>
        ///    If DataItemVisible event callbacks are installed, chain to them.
        ///    No-op if the event callback is null
        /// </summary>
        ///
        //==========================================================================
        protected void OnDataItemVisible()
        {
            if (_DataItemVisible != null)
            {
                _DataItemVisible(this, new DataItemEventArgs(this));
            }
        }

        //==========================================================================
        // FUNCTION: OnDataItemEnabled
        //--------------------------------------------------------------------------
        ///
        /// <summary>
        ///    If DataItemEnabled event callbacks are installed, chain to them.
        ///    No-op if the event callback is null
        /// </summary>
        ///
        //==========================================================================
        protected void OnDataItemEnabled()
        {
            if (_DataItemEnabled != null)
            {
                _DataItemEnabled(this, new DataItemEventArgs(this));
            }
        }

        //==========================================================================
        // FUNCTION: OnDataItemDisabled
        //--------------------------------------------------------------------------
        ///
        /// <summary>
        ///    If DataItemDisabled event callbacks are installed, chain to them.
        ///    No-op if the event callback is null
        /// </summary>
        ///
        //==========================================================================
        protected void OnDataItemDisabled()
        {
            if (_DataItemDisabled != null)
            {
                _DataItemDisabled(this, new DataItemEventArgs(this));
            }
        }

        //==========================================================================
        // FUNCTION: SetValue
        //--------------------------------------------------------------------------
        ///
        /// <summary>
        ///    This method sets the value from UI to this item
        /// </summary>
        ///
        //==========================================================================
        public override void SetValue(object value)
        {
            if (null == value)
            {
                return;
            }

            //The property value to be changed is set to false  so it donot Get triggered while assigning
            _TextChangeNotify = false;
            _UserValue    = value;
            OnPropertyChanged("Value");
            OnPropertyChanged("Text");
            OnPropertyChanged("UserValue");
            _TextChangeNotify = true;
        }

        //==========================================================================
        // FUNCTION: ToString
        //--------------------------------------------------------------------------
        ///
        /// <summary>
        ///  Overrriden MEthod.
        /// </summary>
        ///
        //==========================================================================
        public override string ToString()
        {
            return (String.Format("{0} = {1}", Name, Text));
        }

        //==========================================================================
        // FUNCTION: SetDeviceValue
        //--------------------------------------------------------------------------
        ///
        /// <summary>
        ///    This method sets the value sent from device
        /// </summary>
        ///
        //==========================================================================      
        public virtual void SetDeviceValue(ReadResult readResult)
        {
            if (null == readResult)
            {
                _Log.Error("DataItem :: SetDeviceValue : ItemValueResult is Null.");
                return;
            }

            //To set received data to Device value variable
            SetDeviceValue(readResult.GetValue());

            if (IsHot)
            {
                return;
            }

            Value = readResult.GetValue();
            SetFormatedValue(Value);
        }
        
        //==========================================================================
        // FUNCTION: SetDeviceValueInternal
        //--------------------------------------------------------------------------
        ///
        /// <summary>
        ///    This method process the Device Value
        /// </summary>
        ///
        //========================================================================== 
        protected void SetDeviceValue(object value)
        {
            if (null == _Definition)
            {
                _Log.Debug("DataItem :: SetDeviceValueInternal : Definition is Null.");
                return;
            }
                       
            ValueComparer valueCompare = new ValueComparer(_Definition.DataType, _Log);

            //Check whether device value is Changed compared to last device value

            if (0 != valueCompare.Comapre(_DeviceValue, value))
            {
                if (!String.IsNullOrEmpty(_Definition.DisplayFormat))
                {
                    DeviceValue = _Device.GetFormattedText(
                                            _Definition.Formatter,
                                            value,
                                            _Definition.DisplayFormat
                                            );
                }
                else if (!String.IsNullOrEmpty(_Definition.DynamicPrecision))
                {
                    DeviceValue = _Device.GetFormattedText(
                                            _Definition.Formatter,
                                            value,
                                            _Definition.DynamicPrecision
                                            ); 
                }
                else
                {
                    DeviceValue = value;
                }

                OnDeviceValueChanged(this, new DataItemEventArgs(this));
            }
            OnReadCompleted(this, new DataItemEventArgs(this));          
        }
        //==========================================================================
        // FUNCTION: ForceSetDeviceValue
        //--------------------------------------------------------------------------
        ///
        /// <summary>
        ///     this method will set the device with item value read [options read]
        /// </summary>
        ///
        //==========================================================================
        public virtual void ForceSetDeviceValue(ReadResult itemResult)
        {
            if (null == itemResult)
            {
                _Log.Error("DataItem::ForceSetDeviceValue:Failed to set the value, invalid input arguments received.");
                return;
            }

            //Assign Received Value
            Value           = itemResult.GetValue();
            //To process the received value as device value
            SetDeviceValue(Value);
        }

        //==========================================================================
        // FUNCTION: ForceSetDeviceValue
        //--------------------------------------------------------------------------
        ///
        /// <summary>
        ///     this method will set the device with item value read [options read]
        /// </summary>
        ///
        //==========================================================================
        public virtual void ForceSetDeviceValue(object itemValueResult)
        {
            if (null == itemValueResult)
            {
                _Log.Debug("DataItem :: ForceSetDeviceValue : Error to load itemValue Result.");
                return;
            }

            //Assign Received Value
            Value = itemValueResult;
            //To process the received value as device value
            SetDeviceValue(Value);
        }

        //==========================================================================
        // FUNCTION: GetWritableValue
        //--------------------------------------------------------------------------
        ///
        /// <summary>
        ///     This method returns the ItemValue from a dataitem which has changes 
        ///     and waiting to be written
        /// </summary>
        ///
        //==========================================================================
        public virtual WriteSpecifier GetWritableValue()
        {
            if (null == _Definition)
            {
                _Log.Error("DataItem::GetWritableValue:Failed to get the writable values, Definition is null for requested item");
                return null;
            }
            // To get the write WriteItemSpecifier with value 
            DataType dataType = DPIUtility.GetDataType(_Definition.DataType);
            DataValue dataValue = DataValue.GetDataValue(dataType, Value);

                                                                                                                                                 
            return new WriteSpecifier(_Definition.Name, dataValue);
                                                                             
        }

        //==========================================================================
        // FUNCTION: GetItemToRead
        //--------------------------------------------------------------------------
        ///
        /// <summary>
        ///   This Function Returns ReadSpecifier for requested item
        /// </summary>
        ///
        //==========================================================================
        public virtual ReadSpecifier GetItemToRead()
        {
            if (null == _Definition)
            {
                _Log.Error("DataItem::GetItemToRead:Failed to get the Read Item Specifier, Definition is null for requested item");
                return null;
            }
        
            return new ReadSpecifier(_Definition.Name);
        }

        #endregion // PUBLIC FUNCTIONS
    }
}
