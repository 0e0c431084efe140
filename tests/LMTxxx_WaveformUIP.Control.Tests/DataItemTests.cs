/*
 * Tests DataItem through a Float variable named Gain with display format "0.00". Each new item
 * gets handlers that add the name of each raised event to _Raised, so the tests can check both
 * which events fired and in what order. The tests cover user edits and the hot flag, device reads
 * while the item is hot or not, and the write and read specifiers built from the item.
 */
using System.Collections.Generic;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Configuration;
using uFdiUIP.Core.Data;
using uFdiUIP.Core.Device;
using uFdiUIP.Core.Log;
using Xunit;

namespace LMTxxx_WaveformUIP.Control.Tests
{
    public class DataItemTests
    {
        /// <summary>
        /// xUnit makes a new instance of the test class for each test, so every test starts with an
        /// empty list.
        /// </summary>
        private readonly List<string> _Raised = new List<string>();

        private DataItem NewFloatItem()
        {
            ILogger logger = new Logger();
            VariableDefinition definition = new VariableDefinition { Name = "Gain", DataType = "Float", DisplayFormat = "0.00" };
            DataItem item = new DataItem(definition, new DeviceModel(logger), null, logger, OperationMode.Online);
            item.UserValueChanged += (sender, e) => _Raised.Add("UserValueChanged");
            // DeviceValue is read when the event fires, so the entry shows the value already
            // stored, e.g. "DeviceValueChanged 3.00".
            item.DeviceValueChanged += (sender, e) => _Raised.Add("DeviceValueChanged " + item.DeviceValue);
            item.ReadCompleted += (sender, e) => _Raised.Add("ReadCompleted");
            return item;
        }

        [Fact]
        public void UserEditFormatsTheValueAndMarksItHot()
        {
            DataItem item = NewFloatItem();
            // The device value 2.0 is the baseline; after the edit, OldValue is expected to hold
            // it formatted as "2.00".
            item.ForceSetDeviceValue(2.0);

            item.Text = "1.5";

            Assert.Equal("1.50", item.Value);
            Assert.Equal("1.50", item.Text);
            Assert.True(item.IsHot);
            Assert.Equal("2.00", item.OldValue);
            Assert.Contains("UserValueChanged", _Raised);

            // Empty text is expected to leave the last value, "1.50", in place.
            item.Text = "";
            Assert.Equal("1.50", item.Value);

            // "2" equals the device value 2.0, so the item is expected to be no longer hot.
            item.Text = "2";
            Assert.False(item.IsHot);
        }

        [Fact]
        public void DeviceReadUpdatesTheValueUnlessTheItemIsHot()
        {
            DataItem item = NewFloatItem();

            item.SetDeviceValue(new ReadResult("3"));

            Assert.Equal("3.00", item.DeviceValue);
            Assert.Equal("3.00", item.Value);
            // Only these two events are expected, in this order: a device read raises no
            // UserValueChanged.
            Assert.Equal(new[] { "DeviceValueChanged 3.00", "ReadCompleted" }, _Raised);

            item.Text = "1.5";
            // The item is hot here, so the read is expected to update DeviceValue but keep the
            // user's "1.50".
            item.SetDeviceValue(new ReadResult(4.25));

            Assert.Equal("4.25", item.DeviceValue);
            Assert.Equal("1.50", item.Value);
        }

        [Fact]
        public void WriteAndReadSpecifiersCarryTheItem()
        {
            DataItem item = NewFloatItem();
            item.Text = "1.5";

            WriteSpecifier write = item.GetWritableValue();

            Assert.Equal("Gain", write.Name);
            // The Float type gives a float, so the text "1.50" is expected to arrive as 1.5f.
            Assert.Equal(1.5f, write.Value.Value);
            Assert.Equal("Gain", item.GetItemToRead().Name);
        }
    }
}
