/*
 * Four DataParameter subclasses fix the ParameterDirection for input, output, input-output and
 * return-value parameters. Each constructor passes its name, value and any given DbType and size
 * unchanged to the matching base constructor and adds only the direction. Callers therefore choose
 * the direction by which type they create, not by an argument.
 */
using System.Data;


namespace BRIRONIX.DL.DC
{
    public class InputDataParameter : DataParameter
    {
        /// <summary>
        /// Uses the base overload that takes no DbType or size, so any defaults for those come from
        /// DataParameter.
        /// </summary>
        public InputDataParameter
        (
            string		paramName,
            object	paramValue
        ) : base(paramName, paramValue, ParameterDirection.Input)
        {
        }

        public InputDataParameter
        (
            string		paramName,
            object	paramValue,
            DbType	paramType
        ) : base(paramName, paramValue, paramType, ParameterDirection.Input)
        {
        }

        /// <summary>
        /// Size reaches the base only through this four-argument form, and each class here offers
        /// the same form with its own direction.
        /// </summary>
        public InputDataParameter
        (
            string		paramName,
            object	paramValue,
            DbType	paramType,
            int			size
        )	:	base(paramName, paramValue, paramType, size, ParameterDirection.Input)
        {
        }
    }

    public class OutputDataParameter : DataParameter
    {
        /// <summary>
        /// Passes null as the value, since with ADO.NET's Output direction the value is filled in
        /// by running the command, not supplied by the caller.
        /// </summary>
        public OutputDataParameter
        (
            string	paramName
        ) : base(paramName, null, ParameterDirection.Output)
        {
        }

        public OutputDataParameter
        (
            string	paramName,
            object	paramValue
        ) : base(paramName, paramValue, ParameterDirection.Output)
        {
        }

        public OutputDataParameter
        (
            string		paramName,
            object	paramValue,
            DbType	paramType
        ) : base(paramName, paramValue, paramType, ParameterDirection.Output)
        {
        }

        public OutputDataParameter
        (
            string		paramName,
            object	paramValue,
            DbType	paramType,
            int			size
        ) : base(paramName, paramValue, paramType, size, ParameterDirection.Output)
        {
        }
    }

    /// <summary>
    /// With ADO.NET's InputOutput direction, the value goes in with the command and may be replaced
    /// by what the command sends back.
    /// </summary>
    public class InputOutputDataParameter : DataParameter
    {
        public InputOutputDataParameter
        (
            string		paramName,
            object	paramValue
        ) : base(paramName, paramValue, ParameterDirection.InputOutput)
        {
        }

        public InputOutputDataParameter
        (
            string		paramName,
            object	paramValue,
            DbType	paramType
        ) : base(paramName, paramValue, paramType, ParameterDirection.InputOutput)
        {
        }

        public InputOutputDataParameter
        (
            string		paramName,
            object	paramValue,
            DbType	paramType,
            int			size
        ) : base(paramName, paramValue, paramType, size, ParameterDirection.InputOutput)
        {
        }
    }

    public class ReturnValueDataParameter : DataParameter
    {
        /// <summary>
        /// Unlike OutputDataParameter there is no name-only overload, so callers must pass a value,
        /// even null, when they create a return-value parameter.
        /// </summary>
        public ReturnValueDataParameter
        (
            string	paramName,
            object	paramValue
        ) : base(paramName, paramValue, ParameterDirection.ReturnValue)
        {
        }

        public ReturnValueDataParameter
        (
            string		paramName,
            object	paramValue,
            DbType	paramType
        ) : base(paramName, paramValue, paramType, ParameterDirection.ReturnValue)
        {
        }

        public ReturnValueDataParameter
        (
            string		paramName,
            object	paramValue,
            DbType	paramType,
            int			size
        ) : base(paramName, paramValue, paramType, size, ParameterDirection.ReturnValue)
        {
        }
    }
}
