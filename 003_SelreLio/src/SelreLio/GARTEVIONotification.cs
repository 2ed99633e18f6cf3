using System;

namespace SelreLio
{
    /// <summary>
    /// The pages' notice box: a message with an icon, placed at a corner of the page.
    /// </summary>
    public class GARTEVIONotification : Telerik.Web.UI.RadNotification
    {
        public enum icon { ok, warning, delete }

        public enum Position { TopRight }

        /// <summary>
        /// Shows text in this response; the offsets move the box from its corner, in pixels.
        /// </summary>
        public void SetNotification(string text, icon icon, Position position, int offsetX, int offsetY)
        {
            CssClass = String.Format("notification {0} {1}", icon, position);
            Style["position"] = "relative";
            Style["left"] = offsetX + "px";
            Style["top"] = offsetY + "px";
            Show(text);
        }
    }
}
