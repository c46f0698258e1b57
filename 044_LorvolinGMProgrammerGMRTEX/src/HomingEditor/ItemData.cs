using System;
using System.Collections.Generic;
using System.Globalization;
using _3S.ElreVia.DeviceObject;

namespace Lorvolin.GMProgrammer.GMRTEX.HomingEditor
{
    /// <summary>
    /// One homing parameter of the connector's host parameter set.
    /// </summary>
    public abstract class ItemData
    {
        protected ItemData(HomingParameter data, long id)
        {
            Data = data;
            ParamID = id;
        }

        public HomingParameter Data { get; }

        public long ParamID { get; }

        public string Name { get; private set; }

        /// <summary>
        /// The name is set only when the parameter exists. The result is false for a missing
        /// parameter or for a value that does not parse.
        /// </summary>
        public bool ReadParameter()
        {
            IParameter parameter = GetParameter(false);
            if (parameter == null) return false;
            Name = parameter.VisibleName;
            return Parse(parameter.Value);
        }

        public bool WriteParameter()
        {
            IParameter parameter = GetParameter(true);
            if (parameter == null) return false;
            string text = Format();
            // A null format, such as an enum with nothing chosen, writes nothing and reports
            // failure.
            if (text == null) return false;
            // The value is assigned only when the text differs, so an unchanged parameter is left
            // untouched.
            if (parameter.Value != text) parameter.Value = text;
            return true;
        }

        /// <summary>
        /// Takes the text the user typed or picked; false leaves the value unchanged.
        /// </summary>
        public abstract bool SetText(string text);

        public abstract string GetText();

        protected abstract bool Parse(string value);

        protected abstract string Format();

        private IParameter GetParameter(bool bToModify)
        {
            IConnector connector = Data.Editor?.ConnectorEditorFrame?.GetConnector(Data.Editor.ConnectorId, bToModify);
            // A missing editor, connector, parameter set or id gives null, which read and write
            // report as false.
            if (connector?.HostParameterSet == null || !connector.HostParameterSet.Contains(ParamID)) return null;
            return connector.HostParameterSet.GetParameter(ParamID);
        }
    }

    /// <summary>
    /// A parameter chosen from the values of its enum.
    /// </summary>
    public class ItemDataSelect : ItemData
    {
        public class SelItem
        {
            public SelItem(int value, string name)
            {
                Value = value;
                Name = name;
            }

            public int Value { get; }

            public string Name { get; }

            public override string ToString()
            {
                return Name;
            }
        }

        public ItemDataSelect(HomingParameter data, long id) : base(data, id)
        {
            // HomeDirection uses DirectionValues, HomeTrigRef uses TrigValues, and every other id
            // uses MethodValues.
            Type type = id == Constants.HomeDirection ? typeof(Constants.DirectionValues)
                : id == Constants.HomeTrigRef ? typeof(Constants.TrigValues) : typeof(Constants.MethodValues);
            foreach (object value in Enum.GetValues(type))
            {
                // Name is the enum member name and Value its integer; SetText compares names
                // exactly, case included.
                Items.Add(new SelItem(Convert.ToInt32(value), value.ToString()));
            }
        }

        public List<SelItem> Items { get; } = new List<SelItem>();

        /// <summary>
        /// Holds a SelItem or null; Format gives null for anything else.
        /// </summary>
        public object Value { get; set; }

        public override bool SetText(string text)
        {
            SelItem item = Items.Find(i => i.Name == text);
            if (item == null) return false;
            Value = item;
            return true;
        }

        public override string GetText()
        {
            return Value?.ToString() ?? string.Empty;
        }

        protected override bool Parse(string value)
        {
            // The number must parse invariantly, pass IsValidEnumValue, and also be a member of
            // the enum.
            if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) || !Data.IsValidEnumValue(ParamID, number)) return false;
            Value = Items.Find(i => i.Value == number);
            return Value != null;
        }

        protected override string Format()
        {
            return (Value as SelItem)?.Value.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A number kept to DecimalPlace digits and limited to EditMinValue..EditMaxValue.
    /// </summary>
    public class ItemDataRealInt : ItemData
    {
        public ItemDataRealInt(HomingParameter data, long id) : base(data, id)
        {
        }

        public int DecimalPlace { get; set; }

        public decimal EditMinValue { get; set; }

        public decimal EditMaxValue { get; set; }

        public decimal Value { get; set; }

        public override bool SetText(string text)
        {
            // Bounds are inclusive, and more digits than DecimalPlace are refused. With
            // DecimalPlace 2, "1.25" passes and "1.255" does not.
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value)
                || value < EditMinValue || value > EditMaxValue || decimal.Round(value, DecimalPlace) != value) return false;
            Value = value;
            return true;
        }

        public override string GetText()
        {
            // Always DecimalPlace digits: with 2, the value 1.5 gives "1.50".
            return Value.ToString("F" + DecimalPlace, CultureInfo.InvariantCulture);
        }

        protected override bool Parse(string value)
        {
            // Stored text passes through double. NaN, infinity or a value beyond decimal's range
            // throws at the cast instead of returning false.
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number)) return false;
            // Rounds half to even: "0.125" with 2 places gives 0.12. The edit limits are not
            // checked here.
            Value = decimal.Round((decimal)number, DecimalPlace);
            return true;
        }

        protected override string Format()
        {
            return GetText();
        }
    }

    /// <summary>
    /// A time limit in milliseconds, stored as an unsigned 32-bit number.
    /// </summary>
    public class ItemDataTime : ItemData
    {
        public ItemDataTime(HomingParameter data, long id) : base(data, id)
        {
        }

        public decimal Value { get; set; }

        public override bool SetText(string text)
        {
            // NumberStyles.None accepts digits only, so "1500" passes while "-1", "1.5" and " 1"
            // are refused. Both limits are inclusive.
            if (!decimal.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out decimal value)
                || value < Constants.DataTimeValueMin || value > Constants.DataTimeValueMax) return false;
            Value = value;
            return true;
        }

        public override string GetText()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        protected override bool Parse(string value)
        {
            // The stored value must fit an unsigned 32-bit number: negatives or anything above
            // 4294967295 fail. The edit limits are not checked here.
            if (!uint.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out uint number)) return false;
            Value = number;
            return true;
        }

        protected override string Format()
        {
            return GetText();
        }
    }
}
