using System;

namespace 졶
{
    /// <summary>
    /// Marks a message field with the value it takes when the sender leaves it out; the readers
    /// in this project still read every marked field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class NORVINOSerializeAttribute : Attribute
    {
        public object defaultValue;
        public bool optional;

        public NORVINOSerializeAttribute(object defaultValue, bool optional = false)
        {
            this.defaultValue = defaultValue;
            this.optional = optional;
        }
    }
}
