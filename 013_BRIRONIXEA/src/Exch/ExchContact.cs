/*
 * Exchange-side contact record that extends the directory Contact with Href and DN strings, both
 * empty until set, and a flag marking Exchange origin.
 */
using BRIRONIX.Entity.Dir;

namespace BRIRONIX.EA.Exch
{
    public class ExchContact : BRIRONIX.Entity.Dir.Contact
    {
        private string _Href = string.Empty;
        private string _DN = string.Empty;
        private string _SyncError = string.Empty;
        private bool _IsExchContact = true;

        public string Href
        {
            get { return _Href; }
            set { _Href = value; }
        }
        public string DN
        {
            get { return _DN; }
            set { _DN = value; }
        }

        /// <summary>
        /// This property has no setter, so it stays true for every instance.
        /// </summary>
        public bool IsExchContact
        {
            get { return _IsExchContact; }
        }
    }

}
