namespace BRIRONIX {
    using System;

    /// <summary>
    /// GARTEVIO Custom Exception class
    /// </summary>
    public class GARTEVIOException : Exception {
        #region Fields

        public int ErrorCode {
            get { return this._ErrorCode; }
        }

        public string ErrorCodeRef {
            // Prefix is "AE" when the action flag is set, otherwise "GE", followed by the code in
            // decimal; code 42 as an action error gives "AE42", a negative code -7 as a general
            // error gives "GE-7".
            get { return string.Format("{0}{1}", (this._IsActionError ? "AE" : "GE"), this._ErrorCode.ToString()); }
        }

        public string Description {
            get { return this._Description; }
        }

        /// <summary>
        /// The underlying error, also handed to the base class as InnerException.
        /// </summary>
        public Exception ExceptionObj {
            get { return this._ExceptionObj; }
        }

        public bool IsActionError {
            get { return this._IsActionError; }
        }
        private string _Description = string.Empty;
        /// <summary>
        /// Starts as a fresh empty Exception, so ExceptionObj is non-null unless the three-argument
        /// constructor is handed null.
        /// </summary>
        private Exception _ExceptionObj = new Exception();
        private int _ErrorCode;
        private bool _IsActionError;

        #endregion

        #region Constructors

        /// <summary>
        /// Public constructor - required error code and description
        /// </summary>
        /// <param name="errorCode">Integer representing error code</param>
        /// <param name="description">Lenghty description of the error</param>
        public GARTEVIOException(int errorCode, string description) {
            this._ErrorCode = errorCode;
            // Stored as given, so a null description makes Description return null rather than
            // empty; base Message is left at its default.
            this._Description = description;
        }

        /// <summary>
        /// Public constructor - includes exception object
        /// </summary>
        /// <param name="errorCode">Integer representing error code</param>
        /// <param name="description">Lenghty description of the error</param>
        public GARTEVIOException(int errorCode, string description, Exception exceptionObj)
            : base(description, exceptionObj) {
            this._ErrorCode = errorCode;
            this._Description = description;
            this._ExceptionObj = exceptionObj;
        }

        /// <summary>
        /// Public constructor - includes is action error flag
        /// </summary>
        /// <param name="errorCode">Integer representing error code</param>
        /// <param name="description">Lenghty description of the error</param>
        public GARTEVIOException(int errorCode, string description, bool isActionError)
            : this(errorCode, description) {
            // No constructor takes both an underlying error and this flag, so action errors never
            // carry one.
            this._IsActionError = isActionError;
        }


        #endregion
    }
}
