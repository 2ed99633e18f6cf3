/*
 * Plain holder for one node's name, value, image URL, category and extra attributes. The strings
 * start empty and the attribute collection starts empty, and the class has no methods or checks.
 */
using System.Collections.Specialized;

namespace BRIRONIX.Entity.Uti {
    public class TvNode {

        private string _Name = string.Empty;
        public string Name {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Value = string.Empty;
        public string Value {
            get { return _Value; }
            set { _Value = value; }
        }

        private string _ImageUrl = string.Empty;
        public string ImageUrl {
            get { return _ImageUrl; }
            set { _ImageUrl = value; }
        }

        private string _Category = string.Empty;
        public string Category {
            get { return _Category; }
            set { _Category = value; }
        }

        /// <summary>
        /// Created per instance, so two nodes share one attribute collection only if the same
        /// collection is assigned to both.
        /// </summary>
        private NameValueCollection _Attributes = new NameValueCollection();
        public NameValueCollection Attributes {
            get { return _Attributes; }
            set { _Attributes = value; }
        }
    }
}
