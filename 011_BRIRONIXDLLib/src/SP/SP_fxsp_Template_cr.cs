/*
 * Holds the procedure name and 85 parameter name strings. pResultID is the last name above the
 * output heading, and pTemplateID sits below it. Between them are the names grouped by prefix:
 * four general names, then Email, Fax, Http, Ftp, File and Print blocks, each with eight border
 * names. SP_fxsp_Template_upd repeats the same 83 names in the same order, so editing one list
 * without the other makes the two diverge.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Template_cr {
		public static string SP_Name { get { return "fxsp_Template_cr"; } }
		/// <summary>
		/// The four general names come first. pDomainID differs from the pMoveToDomainID string in
		/// SP_fxsp_Template_mov.
		/// </summary>
		public static string pTemplateName { get { return "@xTemplateName"; } }
		public static string pTemplateDesc { get { return "@xTemplateDesc"; } }
		public static string pVisibilityID { get { return "@xVisibilityID"; } }
		public static string pDomainID { get { return "@xDomainID"; } }
		/// <summary>
		/// The Email block has thirteen names: four message fields, eight border names, and
		/// pEmailBodyFormat last.
		/// </summary>
		public static string pEmailFrom { get { return "@xEmailFrom"; } }
		public static string pEmailSubject { get { return "@xEmailSubject"; } }
		public static string pEmailBody { get { return "@xEmailBody"; } }
		public static string pEmailImageFileName { get { return "@xEmailImageFileName"; } }
		/// <summary>
		/// Each border set interleaves in one order: Text1, Text2, Loc1, Loc2, then Text3, Text4,
		/// Loc3, Loc4. The Fax, Http, Ftp, File and Print blocks keep this same order.
		/// </summary>
		public static string pEmailBorderText1 { get { return "@xEmailBorderText1"; } }
		public static string pEmailBorderText2 { get { return "@xEmailBorderText2"; } }
		public static string pEmailBorderTextLoc1 { get { return "@xEmailBorderTextLoc1"; } }
		public static string pEmailBorderTextLoc2 { get { return "@xEmailBorderTextLoc2"; } }
		public static string pEmailBorderText3 { get { return "@xEmailBorderText3"; } }
		public static string pEmailBorderText4 { get { return "@xEmailBorderText4"; } }
		public static string pEmailBorderTextLoc3 { get { return "@xEmailBorderTextLoc3"; } }
		public static string pEmailBorderTextLoc4 { get { return "@xEmailBorderTextLoc4"; } }
		/// <summary>
		/// pEmailBodyFormat follows the border set, so the Email block ends on a field rather than
		/// a border name, unlike the Fax, Http, Ftp and File blocks.
		/// </summary>
		public static string pEmailBodyFormat { get { return "@xEmailBodyFormat"; } }
		/// <summary>
		/// The Fax block is the largest, with twelve fields before its eight border names, for
		/// twenty in all.
		/// </summary>
		public static string pFaxHeader { get { return "@xFaxHeader"; } }
		public static string pFaxFooter { get { return "@xFaxFooter"; } }
		/// <summary>
		/// The dial prefix and suffix are two separate names, and this class has no dial string
		/// name, unlike SP_fxsp_Msg_OB_Transact_cr.
		/// </summary>
		public static string pFaxDialPrefix { get { return "@xFaxDialPrefix"; } }
		public static string pFaxDialSuffix { get { return "@xFaxDialSuffix"; } }
		public static string pFaxSubject { get { return "@xFaxSubject"; } }
		public static string pFaxNote { get { return "@xFaxNote"; } }
		public static string pFaxCoverPage { get { return "@xFaxCoverPage"; } }
		public static string pFaxImageFileName { get { return "@xFaxImageFileName"; } }
		public static string pFaxPriority { get { return "@xFaxPriority"; } }
		public static string pFaxRecipient { get { return "@xFaxRecipient"; } }
		public static string pFaxIsRaw { get { return "@xFaxIsRaw"; } }
		public static string pFaxUserProfile { get { return "@xFaxUserProfile"; } }
		/// <summary>
		/// The Fax border set starts here and closes the block at pFaxBorderTextLoc4.
		/// </summary>
		public static string pFaxBorderText1 { get { return "@xFaxBorderText1"; } }
		public static string pFaxBorderText2 { get { return "@xFaxBorderText2"; } }
		public static string pFaxBorderTextLoc1 { get { return "@xFaxBorderTextLoc1"; } }
		public static string pFaxBorderTextLoc2 { get { return "@xFaxBorderTextLoc2"; } }
		public static string pFaxBorderText3 { get { return "@xFaxBorderText3"; } }
		public static string pFaxBorderText4 { get { return "@xFaxBorderText4"; } }
		public static string pFaxBorderTextLoc3 { get { return "@xFaxBorderTextLoc3"; } }
		public static string pFaxBorderTextLoc4 { get { return "@xFaxBorderTextLoc4"; } }
		/// <summary>
		/// The Http block has four fields, with pHttpMethod last, followed by its border set, for
		/// twelve names.
		/// </summary>
		public static string pHttpQueryString { get { return "@xHttpQueryString"; } }
		public static string pHttpReportBody { get { return "@xHttpReportBody"; } }
		public static string pHttpImageQueryString { get { return "@xHttpImageQueryString"; } }
		public static string pHttpMethod { get { return "@xHttpMethod"; } }
		/// <summary>
		/// The Http border set keeps the shared interleaved order and ends the block.
		/// </summary>
		public static string pHttpBorderText1 { get { return "@xHttpBorderText1"; } }
		public static string pHttpBorderText2 { get { return "@xHttpBorderText2"; } }
		public static string pHttpBorderTextLoc1 { get { return "@xHttpBorderTextLoc1"; } }
		public static string pHttpBorderTextLoc2 { get { return "@xHttpBorderTextLoc2"; } }
		public static string pHttpBorderText3 { get { return "@xHttpBorderText3"; } }
		public static string pHttpBorderText4 { get { return "@xHttpBorderText4"; } }
		public static string pHttpBorderTextLoc3 { get { return "@xHttpBorderTextLoc3"; } }
		public static string pHttpBorderTextLoc4 { get { return "@xHttpBorderTextLoc4"; } }
		/// <summary>
		/// The Ftp block lists the trigger file name first, while the File block lists it last. The
		/// other three fields appear in the same order in both.
		/// </summary>
		public static string pFtpTriggerFileName { get { return "@xFtpTriggerFileName"; } }
		public static string pFtpDocumentFileName { get { return "@xFtpDocumentFileName"; } }
		public static string pFtpReportFileName { get { return "@xFtpReportFileName"; } }
		public static string pFtpReportBody { get { return "@xFtpReportBody"; } }
		/// <summary>
		/// The Ftp border set follows the four Ftp fields and ends the block.
		/// </summary>
		public static string pFtpBorderText1 { get { return "@xFtpBorderText1"; } }
		public static string pFtpBorderText2 { get { return "@xFtpBorderText2"; } }
		public static string pFtpBorderTextLoc1 { get { return "@xFtpBorderTextLoc1"; } }
		public static string pFtpBorderTextLoc2 { get { return "@xFtpBorderTextLoc2"; } }
		public static string pFtpBorderText3 { get { return "@xFtpBorderText3"; } }
		public static string pFtpBorderText4 { get { return "@xFtpBorderText4"; } }
		public static string pFtpBorderTextLoc3 { get { return "@xFtpBorderTextLoc3"; } }
		public static string pFtpBorderTextLoc4 { get { return "@xFtpBorderTextLoc4"; } }
		/// <summary>
		/// The File fields run document, report, report body, then trigger file name, followed by
		/// the border set.
		/// </summary>
		public static string pFileDocumentFileName { get { return "@xFileDocumentFileName"; } }
		public static string pFileReportFileName { get { return "@xFileReportFileName"; } }
		public static string pFileReportBody { get { return "@xFileReportBody"; } }
		public static string pFileTriggerFileName { get { return "@xFileTriggerFileName"; } }
		/// <summary>
		/// The File border set follows the four File fields and ends the block.
		/// </summary>
		public static string pFileBorderText1 { get { return "@xFileBorderText1"; } }
		public static string pFileBorderText2 { get { return "@xFileBorderText2"; } }
		public static string pFileBorderTextLoc1 { get { return "@xFileBorderTextLoc1"; } }
		public static string pFileBorderTextLoc2 { get { return "@xFileBorderTextLoc2"; } }
		public static string pFileBorderText3 { get { return "@xFileBorderText3"; } }
		public static string pFileBorderText4 { get { return "@xFileBorderText4"; } }
		public static string pFileBorderTextLoc3 { get { return "@xFileBorderTextLoc3"; } }
		public static string pFileBorderTextLoc4 { get { return "@xFileBorderTextLoc4"; } }
		/// <summary>
		/// The Print block opens with its border set and ends with two fields, the reverse of the
		/// other blocks.
		/// </summary>
		public static string pPrintBorderText1 { get { return "@xPrintBorderText1"; } }
		public static string pPrintBorderText2 { get { return "@xPrintBorderText2"; } }
		public static string pPrintBorderTextLoc1 { get { return "@xPrintBorderTextLoc1"; } }
		public static string pPrintBorderTextLoc2 { get { return "@xPrintBorderTextLoc2"; } }
		public static string pPrintBorderText3 { get { return "@xPrintBorderText3"; } }
		public static string pPrintBorderText4 { get { return "@xPrintBorderText4"; } }
		public static string pPrintBorderTextLoc3 { get { return "@xPrintBorderTextLoc3"; } }
		public static string pPrintBorderTextLoc4 { get { return "@xPrintBorderTextLoc4"; } }
		public static string pPrintBannerPageBody { get { return "@xPrintBannerPageBody"; } }
		/// <summary>
		/// pPrintWith is the last block name, and SP_fxsp_Template_upd ends its input list on the
		/// same name.
		/// </summary>
		public static string pPrintWith { get { return "@xPrintWith"; } }
		/// <summary>
		/// pResultID sits above the output heading here, while SP_fxsp_Template_upd lists it under
		/// its output heading. pTemplateID, the only name below the heading, is the first input of
		/// that class.
		/// </summary>
		public static string pResultID { get { return "@xResultID"; } }

		//--- Output Parameters...
		public static string pTemplateID { get { return "@xTemplateID"; } }
	}
}
