// Stand-in for the uFdiUIP framework: the device data types and typed values.
using System;
using System.Globalization;

namespace uFdiUIP.DataTypes
{
    /// <summary>
    /// Data types of device variables.
    /// </summary>
    public enum DataType
    {
        Integer,
        Unsigned,
        Float,
        Double,
        String
    }
}

namespace uFdiUIP.DataTypes.DataValues
{
    /// <summary>
    /// A value converted to the CLR type of its data type.
    /// </summary>
    public class DataValue
    {
        private static readonly Type[] ClrTypes = { typeof(int), typeof(uint), typeof(float), typeof(double), typeof(string) };

        private DataValue(DataType type, object value)
        {
            Type = type;
            Value = value;
        }

        public DataType Type { get; private set; }
        public object Value { get; private set; }

        public static DataValue GetDataValue(DataType type, object value)
        {
            return new DataValue(type, Convert.ChangeType(value, ClrTypes[(int)type], CultureInfo.InvariantCulture));
        }
    }
}
