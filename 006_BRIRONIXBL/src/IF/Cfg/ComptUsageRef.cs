/*
 * Numbers the parts of message templates for each delivery channel: email, fax, HTTP, FTP, file
 * and print, followed by the message print template. Each channel group starts with the same eight
 * border slots in the same interleaved order (Text1, Text2, TextLoc1, TextLoc2, Text3, Text4,
 * TextLoc3, TextLoc4), followed by that channel's own fields. No member has an explicit value, so
 * every value is its position counted from zero.
 */
namespace BRIRONIX.BL.IF.Cfg
{
    public enum ComptUsageRef
    {
        /// <summary>
        /// emailBorderText1 is 0, so the email group runs from 0 to 12. Inserting or reordering any
        /// member shifts every value after it, which matters wherever a member is stored or
        /// compared as its number.
        /// </summary>
        emailBorderText1,
        emailBorderText2,
        emailBorderTextLoc1,
        emailBorderTextLoc2,
        emailBorderText3,
        emailBorderText4,
        emailBorderTextLoc3,
        emailBorderTextLoc4,
        emailFrom,
        emailSubject,
        emailBody,
        emailImageFileName,
        emailBodyFormat,

        /// <summary>
        /// Positions continue from the email group, so faxBorderText1 is 13 and the fax group runs
        /// from 13 to 32.
        /// </summary>
        faxBorderText1,
        faxBorderText2,
        faxBorderTextLoc1,
        faxBorderTextLoc2,
        faxBorderText3,
        faxBorderText4,
        faxBorderTextLoc3,
        faxBorderTextLoc4,
        faxHeader,
        faxFooter,
        faxDialPrefix,
        faxDialSuffix,
        faxSubject,
        faxNote,
        faxCoverPage,
        faxImageFileName,
        faxPriority,
        faxRecipient,
        faxIsRaw,
        faxUserProfile,

        /// <summary>
        /// The HTTP group runs from 33 to 44, the FTP group from 45 to 56, and the file group from
        /// 57 to 68.
        /// </summary>
        httpBorderText1,
        httpBorderText2,
        httpBorderTextLoc1,
        httpBorderTextLoc2,
        httpBorderText3,
        httpBorderText4,
        httpBorderTextLoc3,
        httpBorderTextLoc4,
        httpQueryString,
        httpReportBody,
        httpImageQueryString,
        httpMethod,

        ftpBorderText1,
        ftpBorderText2,
        ftpBorderTextLoc1,
        ftpBorderTextLoc2,
        ftpBorderText3,
        ftpBorderText4,
        ftpBorderTextLoc3,
        ftpBorderTextLoc4,
        ftpTriggerFileName,
        ftpDocumentFileName,
        ftpReportFileName,
        ftpReportBody,

        fileBorderText1,
        fileBorderText2,
        fileBorderTextLoc1,
        fileBorderTextLoc2,
        fileBorderText3,
        fileBorderText4,
        fileBorderTextLoc3,
        fileBorderTextLoc4,
        fileDocumentFileName,
        fileReportFileName,
        fileReportBody,
        fileTriggerFileName,

        /// <summary>
        /// The print group runs from 69 to 78, which makes BANNER_PAGE 79.
        /// </summary>
        printBorderText1,
        printBorderText2,
        printBorderTextLoc1,
        printBorderTextLoc2,
        printBorderText3,
        printBorderText4,
        printBorderTextLoc3,
        printBorderTextLoc4,
        printBannerPageBody,
        printWith,

        /// <summary>
        /// The message print template (TEMPLATE.PRINT.MSG): the banner page, then the contact and
        /// printer texts of the four corners.
        /// </summary>
        BANNER_PAGE,
        /// <summary>
        /// The corner members run from 80 (CONTACT_INFO_TL) to 87 (PRINTER_INFO_BR).
        /// </summary>
        CONTACT_INFO_TL,
        CONTACT_INFO_TR,
        CONTACT_INFO_BL,
        CONTACT_INFO_BR,
        PRINTER_INFO_TL,
        PRINTER_INFO_TR,
        PRINTER_INFO_BL,
        PRINTER_INFO_BR
    }
}
