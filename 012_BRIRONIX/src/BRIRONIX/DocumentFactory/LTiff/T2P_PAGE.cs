namespace BRIRONIX.DocumentFactory.LTiff
{
    /// <summary>
    /// One TIFF directory and the page number its PAGENUMBER tag gives (the directory index when
    /// the tag is missing); cmp_t2p_page orders them.
    /// </summary>
    internal class T2P_PAGE
    {
        public short page_directory;
        public int page_number;

        public T2P_PAGE() { ; }
    }
}
