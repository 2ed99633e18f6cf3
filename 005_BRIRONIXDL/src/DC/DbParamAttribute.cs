/*
 * Tags a property with a database parameter name, set once by the constructor and read back
 * through ParameterName.
 */
using System;


namespace BRIRONIX.DL.DC
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DbParamAttribute : Attribute
    {
        private	string	_ParamName = string.Empty;

        public DbParamAttribute
        (
            string paramName
        )
        {
            _ParamName = paramName;
        }

        public string ParameterName { get { return (_ParamName); } }
    }
}
