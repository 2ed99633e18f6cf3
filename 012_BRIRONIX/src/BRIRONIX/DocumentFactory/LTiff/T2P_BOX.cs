namespace BRIRONIX.DocumentFactory.LTiff
{
    /// <summary>
    /// A rectangle in PDF points: x1, y1 the lower left corner, x2, y2 the upper right one.
    /// </summary>
    internal class T2P_BOX
    {
        public float x1;
        public float y1;
        public float x2;
        public float y2;

        public T2P_BOX() { ; }
    }
}
