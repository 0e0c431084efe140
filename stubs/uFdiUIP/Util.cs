// Stand-in for the uFdiUIP framework: value comparison and data type look-up.
using System;
using System.Globalization;
using uFdiUIP.Core.Log;
using uFdiUIP.DataTypes;

namespace uFdiUIP.Core.Util
{
    /// <summary>
    /// Compares two values of a device variable by its data type.
    /// </summary>
    public class ValueComparer
    {
        private static readonly string[] NumericTypes = { "Integer", "Unsigned", "Float", "Double" };
        private readonly string _DataType;
        private readonly ILogger _Log;

        public ValueComparer(string dataType, ILogger log)
        {
            _DataType = dataType;
            _Log = log;
        }

        //==========================================================================
        // FUNCTION: Comapre
        //--------------------------------------------------------------------------
        /// <summary>
        ///    0 when equal: numeric types compare as doubles, others as text; null
        ///    equals only null; a value that does not convert counts as different.
        /// </summary>
        //==========================================================================
        public int Comapre(object first, object second)
        {
            if ((null == first) || (null == second))
            {
                return (first == second) ? 0 : ((null == first) ? -1 : 1);
            }
            if (0 > Array.IndexOf(NumericTypes, _DataType))
            {
                return string.CompareOrdinal(Convert.ToString(first, CultureInfo.InvariantCulture),
                                             Convert.ToString(second, CultureInfo.InvariantCulture));
            }
            try
            {
                return Convert.ToDouble(first, CultureInfo.InvariantCulture)
                    .CompareTo(Convert.ToDouble(second, CultureInfo.InvariantCulture));
            }
            catch (Exception ex)
            {
                _Log.Error("ValueComparer :: Comapre : " + ex.Message);
                return 1;
            }
        }
    }

    /// <summary>
    /// Helpers of the device integration.
    /// </summary>
    public static class DPIUtility
    {
        public static DataType GetDataType(string dataType)
        {
            return (DataType)Enum.Parse(typeof(DataType), dataType, true);
        }
    }
}
