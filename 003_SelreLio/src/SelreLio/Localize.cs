using System;

namespace SelreLio
{
    /// <summary>
    /// Display text of the codes the grids carry.
    /// </summary>
    public static class Localize
    {
        /// <summary>The status name, followed by the error text when there is one.</summary>
        public static string MessageStatus(int statusID, string errInfo)
        {
            string text = Name(typeof(BRIRONIX.BP.MessageStatus), statusID);
            return String.IsNullOrEmpty(errInfo) ? text : String.Format("{0} ({1})", text, errInfo);
        }

        public static string MessageType(int typeID)
        {
            return Name(typeof(BRIRONIX.BP.MsgType), typeID);
        }

        private static string Name(Type codes, int code)
        {
            return Enum.IsDefined(codes, code) ? Enum.GetName(codes, code) : code.ToString();
        }
    }
}
