namespace BRIRONIX.BL.UT.Enums
{
    /// <summary>
    /// The kind of file tokens are merged into: text kinds are merged as text (HTML also gets
    /// HTML line breaks and entities), PDF and DOCX cover pages as binary documents.
    /// SeparateFiles is an e-mail delivery whose documents go as separate attachments.
    /// </summary>
    public enum FileMergeType
    {
        PLAINTEXT = 0,
        HTML = 1,
        XML = 2,
        PDF = 3,
        DOCX = 4,
        SeparateFiles = 5
    }
}
