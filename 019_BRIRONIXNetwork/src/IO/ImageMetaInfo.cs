/*
 * File metadata plus the frame count that GetImageInfo reads from images.
 */
namespace BRIRONIX.Network.IO
{
    public class ImageMetaInfo : FileMetaInfo
    {
        private int _PageCount;

        public int PageCount
        {
            get { return _PageCount; }
            set { _PageCount = value; }
        }
    }
}
