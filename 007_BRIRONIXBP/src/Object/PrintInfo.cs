/*
 * Holds print annotation settings: up to four border texts, each paired with a location, plus a
 * banner page value and the font used for drawing. RetrieveDeliverPages turns the non-blank border
 * texts into location-to-text pairs and annotates pages with PrintFont.
 */
using System;
using System.Drawing;


namespace BRIRONIX.BP.Object
{

    internal class PrintInfo
    {
        private string _BorderText1 = string.Empty;
        private string _BorderText2 = string.Empty;
        private string _BorderText3 = string.Empty;
        private string _BorderText4 = string.Empty;
        /// <summary>
        /// Every location defaults to Top-Right, so texts set without locations share one key and
        /// are combined into a single comma-joined entry when collected into a NameValueCollection.
        /// </summary>
        private string _LocationBorder1 = "Top-Right";
        private string _LocationBorder2 = "Top-Right";
        private string _LocationBorder3 = "Top-Right";
        private string _LocationBorder4 = "Top-Right";
        private string _BannerPage = string.Empty;
        /// <summary>
        /// Each instance creates its own Arial 10-point font.
        /// </summary>
        private Font _PrintFont = new Font("Arial", 10f);

        public string BorderText1
        {
            get { return _BorderText1; }
            set { _BorderText1 = value; }
        }
        
        public string BorderText2
        {
            get { return _BorderText2; }
            set { _BorderText2 = value; }
        }
        
        public string BorderText3
        {
            get { return _BorderText3; }
            set { _BorderText3 = value; }
        }
        
        public string BorderText4
        {
            get { return _BorderText4; }
            set { _BorderText4 = value; }
        }
        
        public string LocationBorder1
        {
            get { return _LocationBorder1; }
            set { _LocationBorder1 = value; }
        }
        
        public string LocationBorder2
        {
            get { return _LocationBorder2; }
            set { _LocationBorder2 = value; }
        }
        
        public string LocationBorder3
        {
            get { return _LocationBorder3; }
            set { _LocationBorder3 = value; }
        }
        
        public string LocationBorder4
        {
            get { return _LocationBorder4; }
            set { _LocationBorder4 = value; }
        }
        
        public string BannerPage
        {
            get { return _BannerPage; }
            set { _BannerPage = value; }
        }

        public Font PrintFont
        {
            get { return _PrintFont; }
            set { _PrintFont = value; }
        }
    }
}
