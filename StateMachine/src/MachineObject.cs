using System;
using System.Collections.Generic;
using System.Reflection;

namespace StateMachine
{
	/// <summary>
	/// A machine object is a class that provides and underlying object containing all of the
	/// properties for the object that will be inspected and steered by the state machine.
	/// </summary>
	/// <example>
	/// Suppose we have a File object. One member of this instance could be the length of the file.
	/// A state machine could then use this information for decisions and change states accordingly.
	/// </example>
	public class MachineObject
	{
		protected string name;
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

        /// <summary>
        /// BuildPropertyInfos only fills this map when it is null; it starts null, so it is
        /// built on first use.
        /// </summary>
        protected Dictionary<MachineObjectProperty, PropertyInfo> propertyInfos = null;
		
        protected Dictionary<string, MachineObjectProperty> properties = new Dictionary<string,MachineObjectProperty>();
        /// <summary>
		/// Gets the dictionary containing all setup custom properties for this object, keyed by name.
		/// </summary>
		public Dictionary<string, MachineObjectProperty> Properties
		{
			get { return properties; }
		}

		public MachineObject()
		{
		}

        /// <summary>
        /// Each custom property is matched by name to a public CLR property of the runtime type;
        /// properties with no match keep using CurrentValue.
        /// </summary>
        protected void BuildPropertyInfos()
        {
            if (propertyInfos == null)
            {
                propertyInfos = new Dictionary<MachineObjectProperty,PropertyInfo>();

                foreach(MachineObjectProperty property in properties.Values)
                {
                    PropertyInfo info = this.GetType().GetProperty(property.Name);

                    if(info != null)
                    {
                        propertyInfos.Add(property, info);
                    }
                }
            }
        }

        public virtual void SetValue(MachineObjectProperty property, object value)
        {
            // ContainsValue is a linear scan compared by reference, so only the exact
            // MachineObjectProperty instance held in Properties is accepted.
            if(properties.ContainsValue(property))
            {
                BuildPropertyInfos();
                if (propertyInfos.ContainsKey(property))
                {
                    PropertyInfo propInfo = propertyInfos[property];
                    propInfo.SetValue(this, value, null);
                }
                else
                {
                    // Fallback to old behavior
                    property.CurrentValue = value;
                }
            }
            else
            {
                // An unregistered property throws rather than being added implicitly.
                throw new ArgumentException(string.Format("Property {0} does not exist in this machine object", property.Name));
            }
        }

        public virtual object GetValue(MachineObjectProperty property)
        {
            if (properties.ContainsValue(property))
            {
                BuildPropertyInfos();
                if (propertyInfos.ContainsKey(property))
                {
                    PropertyInfo propInfo = propertyInfos[property];
                    return propInfo.GetValue(this, null);
                }                
                // Without a reflected CLR property, the value comes from the property object
                // itself and is shared by every machine object that holds that instance.
                return property.CurrentValue;
            }
            else
            {
                throw new ArgumentException(string.Format("Property {0} does not exist in this machine object", property.Name));
            }
        }

        /// <summary>
		/// Shorthand for setting or reading property values.
		/// </summary>
        public object this[string propertyName]
        {
            get
            {
                // An unknown name throws KeyNotFoundException from the dictionary lookup before
                // GetValue is reached.
                return GetValue(properties[propertyName]);
            }
            set
            {
                SetValue(properties[propertyName], value);
            }
        }
	}
}
