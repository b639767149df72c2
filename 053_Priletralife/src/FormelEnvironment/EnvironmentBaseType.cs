/*
 * Provides an empty abstract root for environment value types and two bases that store named,
 * typed values. DynamicEnvironmentBaseType derives from EnvironmentBaseType and
 * DynamicEnvironmentBase from EnvironmentBase, and both hold identical copies of Field, addField,
 * setField and ClearDynamicFields. A name must be declared with addField before setField can
 * change it, and ClearDynamicFields removes every declaration.
 */
using System;
using System.Collections.Generic;

namespace Priletra.life.FormelEnvironment
{
    public abstract class EnvironmentBaseType
    {
        protected EnvironmentBaseType() { }
    }

    public abstract class DynamicEnvironmentBaseType : EnvironmentBaseType
    {
        protected DynamicEnvironmentBaseType() {  }

        public class Field
        {
            public Type FieldType;
            public object FieldValue;

            public Field() { }
        }

        public Dictionary<string, Field> DynamicFields = new Dictionary<string, Field>();

        /// <summary>
        /// Declares a name with its type. If the name already exists with the identical Type, only
        /// the value is replaced (null when omitted), while a different Type throws. A name's type
        /// is therefore fixed once added: adding "X" as string and then as int throws.
        /// </summary>
        public void addField(string name, Type type, object value = null)
        {
            if (DynamicFields.ContainsKey(name))
            {
                if (DynamicFields[name].FieldType == type) DynamicFields[name].FieldValue = value;
                else throw new Exception("DynamicEnvironmentBaseType.addField Typen stimmen nicht überein! " + DynamicFields[name].FieldType.ToString() + " <-> " + type.ToString());
            }
            else DynamicFields.Add(name, new Field() { FieldType = type, FieldValue = value });
        }

        /// <summary>
        /// Reads the entry through the indexer, so an undeclared name throws KeyNotFoundException
        /// and a null value throws at GetType. A value whose runtime type is neither the declared
        /// type nor derived from it is dropped without error.
        /// </summary>
        public void setField(string name, object value)
        {
            if (value.GetType() == DynamicFields[name].FieldType || value.GetType().IsSubclassOf(DynamicFields[name].FieldType))
            {
                DynamicFields[name].FieldValue = value;
            }
        }

        public void ClearDynamicFields()
        {
            DynamicFields.Clear();
        }
    }

    public abstract class DynamicEnvironmentBase : EnvironmentBase
    {
        protected DynamicEnvironmentBase() { }

        public class Field
        {
            public Type FieldType;
            public object FieldValue;

            public Field() { }
        }

        public Dictionary<string, Field> DynamicFields = new Dictionary<string, Field>();

        /// <summary>
        /// Follows the same rules as addField and setField in DynamicEnvironmentBaseType, as a
        /// separate copy for environments.
        /// </summary>
        public void addField(string name, Type type, object value = null)
        {
            if (DynamicFields.ContainsKey(name))
            {
                if (DynamicFields[name].FieldType == type) DynamicFields[name].FieldValue = value;
                else throw new Exception("DynamicEnvironmentBase.addField Typen stimmen nicht überein! " + DynamicFields[name].FieldType.ToString() + " <-> " + type.ToString());
            }
            else DynamicFields.Add(name, new Field() { FieldType = type, FieldValue = value });
        }

        public void setField(string name, object value)
        {
            if (value.GetType() == DynamicFields[name].FieldType || value.GetType().IsSubclassOf(DynamicFields[name].FieldType))
            {
                DynamicFields[name].FieldValue = value;
            }
        }

        public void ClearDynamicFields()
        {
            DynamicFields.Clear();
        }
    }

}
