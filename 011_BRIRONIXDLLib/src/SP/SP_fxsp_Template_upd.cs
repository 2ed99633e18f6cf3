/*
 * Holds the procedure name, 84 input parameter names and one output name, pResultID, as fixed
 * strings. After pTemplateID, the inputs are the same 83 names, in the same order, as
 * SP_fxsp_Template_cr: four general names, then Email, Fax, Http, Ftp, File and Print blocks. A
 * change to any block name here leaves the two classes out of step unless the same change is made
 * there.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Template_upd {
		public static string SP_Name { get { return "fxsp_Template_upd"; } }

		//`-- Input Parameters...
		public static string pTemplateID { get { return "@xTemplateID"; } }
		/// <summary>
		/// pTemplateID above is the one input here that SP_fxsp_Template_cr lists as an output.
		/// From this name on, the list matches that class.
		/// </summary>
		public static string pTemplateName { get { return "@xTemplateName"; } }
		public static string pTemplateDesc { get { return "@xTemplateDesc"; } }
		public static string pVisibilityID { get { return "@xVisibilityID"; } }
		public static string pDomainID { get { return "@xDomainID"; } }
		/// <summary>
		/// The Email block has thirteen names: four message fields, eight border names, and
		/// pEmailBodyFormat after them.
		/// </summary>
		public static string pEmailFrom { get { return "@xEmailFrom"; } }
		public static string pEmailSubject { get { return "@xEmailSubject"; } }
		public static string pEmailBody { get { return "@xEmailBody"; } }
		public static string pEmailImageFileName { get { return "@xEmailImageFileName"; } }
		/// <summary>
		/// The border names interleave in pairs: Text1 and Text2, then Loc1 and Loc2, then the same
		/// again for 3 and 4. Every block here repeats that order.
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
		/// pEmailBodyFormat closes the Email block after its border set.
		/// </summary>
		public static string pEmailBodyFormat { get { return "@xEmailBodyFormat"; } }
		/// <summary>
		/// The Fax block has twelve fields before its border set, twenty names in all.
		/// </summary>
		public static string pFaxHeader { get { return "@xFaxHeader"; } }
		public static string pFaxFooter { get { return "@xFaxFooter"; } }
		/// <summary>
		/// The dial prefix and suffix are separate strings, while SP_fxsp_Msg_DialStr_upd uses a
		/// single dial string name.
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
		/// The Fax border set runs to pFaxBorderTextLoc4, which ends the block.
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
		/// The Http block has four fields, ending with pHttpMethod, then its eight border names.
		/// </summary>
		public static string pHttpQueryString { get { return "@xHttpQueryString"; } }
		public static string pHttpReportBody { get { return "@xHttpReportBody"; } }
		public static string pHttpImageQueryString { get { return "@xHttpImageQueryString"; } }
		public static string pHttpMethod { get { return "@xHttpMethod"; } }
		/// <summary>
		/// The Http border set follows the four Http fields in the shared order.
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
		/// The Ftp fields start with the trigger file name, while the File block puts its trigger
		/// name last.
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
		/// The File fields run document, report, report body, then trigger file name, the same as
		/// in SP_fxsp_Template_cr.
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
		/// The Print block puts its border set first and its two fields after it, the only block
		/// arranged this way.
		/// </summary>
		public static string pPrintBorderText1 { get { return "@xPrintBorderText1"; } }
		public static string pPrintBorderText2 { get { return "@xPrintBorderText2"; } }
		public static string pPrintBorderTextLoc1 { get { return "@xPrintBorderTextLoc1"; } }
		public static string pPrintBorderTextLoc2 { get { return "@xPrintBorderTextLoc2"; } }
		public static string pPrintBorderText3 { get { return "@xPrintBorderText3"; } }
		public static string pPrintBorderText4 { get { return "@xPrintBorderText4"; } }
		public static string pPrintBorderTextLoc3 { get { return "@xPrintBorderTextLoc3"; } }
		public static string pPrintBorderTextLoc4 { get { return "@xPrintBorderTextLoc4"; } }
		/// <summary>
		/// pPrintBannerPageBody and pPrintWith end the input list. The output pResultID, below the
		/// heading, follows them, whereas SP_fxsp_Template_cr places that name above its output
		/// heading.
		/// </summary>
		public static string pPrintBannerPageBody { get { return "@xPrintBannerPageBody"; } }
		public static string pPrintWith { get { return "@xPrintWith"; } }

		//--- Output Parameters...
		public static string pResultID { get { return "@xResultID"; } }

	}
}
