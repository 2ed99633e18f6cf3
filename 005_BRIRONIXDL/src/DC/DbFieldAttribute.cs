/*
 * Tags a property with a database field name, set once by the constructor and read back through
 * FieldName.
 */
using System;


namespace BRIRONIX.DL.DC
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DbFieldAttribute : Attribute
    {
        private	string	_FieldName = string.Empty;

        public DbFieldAttribute
        (
            string	fieldName
        )
        {
            _FieldName = fieldName;
        }

        public string FieldName { get { return (_FieldName); } }
    }
}
