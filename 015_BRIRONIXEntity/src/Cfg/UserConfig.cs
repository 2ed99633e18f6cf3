/*
 * Holds one per-user configuration value, keyed by a user ID and a string ConfigID, with an IsSet
 * flag. Each property is tagged through DbField.
 */
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Cfg
{
    public class UserConfig
    {
        #region Properties

        [DbField("xUserID")]
        public long UserID
        {
            get
            {
                return _UserID;
            }
            set
            {
                _UserID = value;
            }
        }

        [DbField("xConfigID")]
        public string ConfigID
        {
            get
            {
                return _ConfigID;
            }
            set
            {
                _ConfigID = value;
            }
        }

        [DbField("xValue")]
        public string ConfigValue
        {
            get
            {
                return _ConfigValue;
            }
            set
            {
                _ConfigValue = value;
            }
        }

        [DbField("xIsSet")]
        public bool IsSet
        {
            get
            {
                return _IsSet;
            }
            set
            {
                _IsSet = value;
            }
        }

        #endregion

        #region Private Members
        /// <summary>
        /// There is no constructor, so ConfigID and ConfigValue start as string.Empty, IsSet as
        /// false and UserID as 0. The setters accept null.
        /// </summary>
        private string _ConfigID = string.Empty;
        private string _ConfigValue = string.Empty;
        private bool _IsSet;
        private long _UserID;
        #endregion
    }
}
