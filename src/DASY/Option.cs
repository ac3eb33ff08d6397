/*
 * Named string options, optionally restricted to a list of allowed values, with a Yes/No subclass
 * for booleans. Every assignment to Value goes through CheckValue. A rejected value puts the
 * stored default back and throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DASY
{
    public class Option : ICloneable
    {
        private readonly String name;
        private String defaultValue;
        private String value;
        private List<String> valuesList;

        public Option(String name, String defaultValue)
        {
            this.name = name;
            // Value is assigned before valuesList exists, and IsList is false while the list is
            // null, so no list check applies here; the empty-name check also runs only after this
            // assignment.
            Value = defaultValue;
            valuesList = new List<String>();

            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentException("Option name can not be empty.");
            }
        }

        public Option(String name, String defaultValue, IEnumerable<String> valuesList) : this(name, defaultValue)
        {
            // The default is stored only by this constructor, and the list is filled after the
            // chained constructor assigned Value, so the default itself is not checked against the
            // list.
            this.defaultValue = defaultValue;
            this.valuesList.AddRange(valuesList);
        }

        public Boolean IsList { get { return valuesList != null && valuesList.Count > 0; } }

        public String Name { get { return name; } }

        public String Value
        {
            get
            {
                return value;
            }
            set
            {
                String error = CheckValue(value);
                if (!String.IsNullOrEmpty(error))
                {
                    // For options made with the two-argument constructor the stored default is
                    // null.
                    this.value = defaultValue;
                    throw new ArgumentException(error);
                }
                this.value = value;
            }
        }

        public IEnumerable<String> ValuesList { get { return valuesList.AsReadOnly(); } }

        public static explicit operator String(Option option)
        {
            return option.ToString();
        }

        public Object Clone()
        {
            Option clone = (Option)MemberwiseClone();
            // The list is copied so a clone does not share it; the strings need no copying.
            clone.valuesList = valuesList.ToList();
            return clone;
        }

        public override String ToString()
        {
            return Value;
        }

        /// <summary>
        /// Returns null or empty to accept a value; subclasses can override it to add rules.
        /// </summary>
        protected virtual String CheckValue(String newValue)
        {
            if (IsList && !valuesList.Contains(newValue))
            {
                return String.Format("Wrong option value. \"{0}\" is not in the list of possible values.", newValue);
            }
            return null;
        }
    }

    [Serializable]
    public class BoolOption : Option
    {
        /// <summary>
        /// Only 'Yes' and 'No' are accepted, and GetValue is true only for 'Yes'.
        /// </summary>
        public BoolOption(String name, Boolean defaultValue) : base(name, defaultValue ? "Yes" : "No", new [] { "Yes", "No" }) {}
		
		public static explicit operator Boolean(BoolOption option)
        {
            return option.GetValue();
        }
		
		public Boolean GetValue()
        {
            return Value == "Yes";
        }
		
		public void SetValue(Boolean value)
        {
            Value = value ? "Yes" : "No";
        }
    }
}
