using System.Collections.Generic;


namespace BRIRONIX.DL.DC
{
    /// <summary>
    /// The parameters of one command in the order they are pushed, found by name.
    /// </summary>
    public class DataParameterCollection : List<DataParameter>
    {
        public DataParameterCollection()
        {
        }

        public DataParameterCollection(params DataParameter[] dataParams) : base(dataParams)
        {
        }

        /// <summary>
        /// The parameter with that name, or null.
        /// </summary>
        public DataParameter this[string paramName]
        {
            get { return this.Find(p => p.Name == paramName); }
        }
    }
}
