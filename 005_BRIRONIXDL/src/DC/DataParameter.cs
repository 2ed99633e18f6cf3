/*
 * Holds one command parameter's name, value, DbType, size and direction. The two shorter
 * constructors chain into the five-argument one and pass size 0. The constructor without a DbType
 * first runs InferDbType on the value. Name and Direction are fixed once the parameter is built,
 * while Value, Size and DBType can be changed later.
 */
using System;
using System.Data;
using BRIRONIX.DL.IF;


namespace BRIRONIX.DL.DC
{
    /// <summary>
    /// One named command parameter, the base of the Input/Output/InputOutput/ReturnValue forms.
    /// Without a DbType the type is taken from the value; a null value is sent as Object.
    /// </summary>
    public class DataParameter : IDbParameter
    {
        private string _Name = string.Empty;
        private object _Value = null;
        private DbType _DBType = DbType.Object;
        private int _Size = 0;
        private ParameterDirection _Direction = ParameterDirection.Input;

        /// <summary>
        /// The type is inferred only here, so assigning Value afterwards leaves DBType as it was; a
        /// parameter built with null stays Object unless DBType is set.
        /// </summary>
        public DataParameter(string paramName, object paramValue, ParameterDirection direction)
            : this(paramName, paramValue, InferDbType(paramValue), 0, direction)
        {
        }

        public DataParameter(string paramName, object paramValue, DbType paramType, ParameterDirection direction)
            : this(paramName, paramValue, paramType, 0, direction)
        {
        }

        public DataParameter(string paramName, object paramValue, DbType paramType, int size, ParameterDirection direction)
        {
            _Name = paramName;
            _Value = paramValue;
            _DBType = paramType;
            _Size = size;
            _Direction = direction;
        }

        public string Name { get { return _Name; } }

        public object Value { get { return _Value; } set { _Value = value; } }

        public ParameterDirection Direction { get { return _Direction; } }

        public int Size { get { return _Size; } set { _Size = value; } }

        public DbType DBType { get { return _DBType; } set { _DBType = value; } }

        /// <summary>
        /// The DbType that matches the value's own type; enums go by their underlying type.
        /// </summary>
        private static DbType InferDbType(object value)
        {
            // DBNull.Value is a single shared instance, so the reference comparison catches it,
            // and both null forms give Object.
            if (value == null || value == DBNull.Value)
            {
                return DbType.Object;
            }
            // byte[], Guid and DateTimeOffset all report TypeCode.Object, so they must be matched
            // here; otherwise the switch would send them to its default.
            if (value is byte[])
            {
                return DbType.Binary;
            }
            if (value is Guid)
            {
                return DbType.Guid;
            }
            if (value is DateTimeOffset)
            {
                return DbType.DateTimeOffset;
            }

            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.String:
                // A single char is sent as a string, e.g. 'x' gives String.
                case TypeCode.Char:
                    return DbType.String;
                case TypeCode.Boolean:
                    return DbType.Boolean;
                case TypeCode.Byte:
                    return DbType.Byte;
                case TypeCode.Int16:
                    return DbType.Int16;
                case TypeCode.Int32:
                    return DbType.Int32;
                case TypeCode.Int64:
                    return DbType.Int64;
                case TypeCode.Single:
                    return DbType.Single;
                case TypeCode.Double:
                    return DbType.Double;
                case TypeCode.Decimal:
                    return DbType.Decimal;
                case TypeCode.DateTime:
                    return DbType.DateTime;
                // SByte, UInt16, UInt32, UInt64 and any other object fall through to Object.
                default:
                    return DbType.Object;
            }
        }
    }
}
