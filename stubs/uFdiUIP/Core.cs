// Stand-in for the uFdiUIP framework: the small types that the library names.
namespace uFdiUIP.Core.Configuration
{
    /// <summary>
    /// Definition of a device variable.
    /// </summary>
    public class VariableDefinition
    {
        public string Name { get; set; }
        public string DataType { get; set; }
        public string DisplayFormat { get; set; }
        public string DynamicPrecision { get; set; }
        public string Formatter { get; set; }
    }
}

namespace uFdiUIP.Core.Common
{
    /// <summary>
    /// Whether the device is connected.
    /// </summary>
    public enum OperationMode
    {
        Online,
        Offline
    }
}

namespace uFdiUIP.Core.Localization
{
    /// <summary>
    /// Provider of localized strings; handed on by the host, nothing of it is called here.
    /// </summary>
    public interface IResourceProvider
    {
    }
}

namespace uFdiUIP.Core.UI
{
    /// <summary>
    /// Controller of a device widget; handed on by the host, nothing of it is called here.
    /// </summary>
    public interface IWidgetController
    {
    }
}

namespace uFdiUIP.Core.UI.Mediators
{
    using uFdiUIP.Core.Data;
    using uFdiUIP.Core.Log;

    /// <summary>
    /// Base of the widget mediators. The stand-in has no widget to pass the events to.
    /// </summary>
    public class WidgetMediatorBase
    {
        protected IWidgetController _WidgetController;

        public WidgetMediatorBase(string name, IWidgetController deviceWidget, ILogger logger)
        {
            _WidgetController = deviceWidget;
        }

        public virtual void OnDeviceValueChanged(object sender, DataItemEventArgs eventArgs)
        {
        }

        public virtual void OnPostEditAction(object sender, DataItemEventArgs eventArgs)
        {
        }
    }
}
