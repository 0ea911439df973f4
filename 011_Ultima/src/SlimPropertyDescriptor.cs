/*
 * PropertyDescriptor whose values are read and written through getter and setter delegates instead
 * of reflection. Binding code calls GetValue and SetValue, and SetValue raises the value-changed
 * notification after writing. No attributes are passed to the base class, resetting is not
 * supported, and values are never marked for serialization.
 */
namespace Ultima
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// A property that reads and writes through the given delegates, for binding to columns that
    /// are not CLR properties.
    /// </summary>
    public class SlimPropertyDescriptor : PropertyDescriptor
    {
        private readonly Type componentType;
        private readonly string caption;
        private readonly Type propertyType;
        private readonly DynamicGetValue getter;
        private readonly DynamicSetValue setter;

        public SlimPropertyDescriptor(Type componentType, string name, string caption, Type propertyType, DynamicGetValue getter, DynamicSetValue setter)
            : base(name, null)
        {
            this.componentType = componentType;
            this.caption = caption;
            this.propertyType = propertyType;
            this.getter = getter;
            this.setter = setter;
        }

        /// <summary>
        /// The caption when there is one, otherwise the name.
        /// </summary>
        public override string DisplayName
        {
            get { return this.caption ?? this.Name; }
        }

        public override Type ComponentType
        {
            get { return this.componentType; }
        }

        /// <summary>
        /// A null setter marks the property as read-only; SetValue then has no delegate to call, so
        /// it must not be used on such a property.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return this.setter == null; }
        }

        public override Type PropertyType
        {
            get { return this.propertyType; }
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override object GetValue(object component)
        {
            return this.getter(component);
        }

        public override void ResetValue(object component)
        {
        }

        public override void SetValue(object component, object value)
        {
            // The write comes first, so handlers of the change notification read the new value.
            this.setter(component, value);
            this.OnValueChanged(component, EventArgs.Empty);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
