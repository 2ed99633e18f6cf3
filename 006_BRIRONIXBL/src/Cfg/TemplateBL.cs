/*
 * Maps a Template object onto stored-procedure parameter lists and runs them through
 * DbUtil.ExecuteSP, one procedure for each of the public methods Create, Update, Delete and Move.
 * Create and Update flatten the template's ComponentList. For each parameter they pick the first
 * RawComponent whose UsageRef string equals a ComptUsageRef member name and send its Data. Every
 * method reads an integer result code back into the inherited _ResultID field. On an exception it
 * logs the error under ErrorGroup.Template and rethrows, and its finally block writes an
 * action-trail entry only when that code is above zero.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Log;

namespace BRIRONIX.BL.Cfg
{
    /// <summary>
    /// Template Business Logic Layer
    /// </summary>
    public class TemplateBL : BaseBL, IF.Cfg.ITemplateBL
    {
        /// <summary>
        /// Hands the caller's user ID, IP address and connection string to BaseBL and sets up
        /// nothing else. The methods below read _UserID, _IPAddr, _ConnStr and _ResultID, which
        /// this class does not declare, so they come from the base class.
        /// </summary>
        public TemplateBL(long userID, string ipAddr, DbConnectionString connStr)
            : base(userID, ipAddr, connStr)
        {/* do nth */}

        #region ITemplateBL Members

        /// <summary>
        /// Builds the parameter list for the SP_fxsp_Template_cr procedure from the template's own
        /// fields and its components, runs it and stores the result code in _ResultID. When the
        /// procedure returns a non-blank template ID, it writes that ID to obj.TemplateID. For
        /// example, outputs of 5 and 42 set _ResultID to 5 and obj.TemplateID to 42, log a trail
        /// entry for "42" and return 42.
        /// </summary>
        public long Create(Template obj)
        {
            // Everything that can fail, including the component lookups, sits inside the try. A
            // missing component and a database error are therefore both logged before they reach
            // the caller.
            try
            {
                // The list is read once into a local. Every Find below scans it from the start, so
                // each parameter costs a linear pass over the components. A null ComponentList
                // makes the first Find throw NullReferenceException, which the catch block logs as
                // Critical.
                List<RawComponent> cmptList = obj.ComponentList;

                // One collection carries both inputs and outputs. ExecuteSP receives it, and the
                // output values are read back from this same object by parameter name after the
                // call.
                DataParameterCollection inputParamList = new DataParameterCollection();
                // Name is sent as DbType.String with a size of 50 and Desc with 1000; these are
                // the only two inputs given a fixed width. The component inputs further down use
                // -1, which ADO.NET parameters take as an unbounded length when the size reaches
                // them unchanged.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pTemplateName, obj.Name, DbType.String, 50));
                // Desc, like Name, comes straight from the object with no null or length check in
                // this method.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pTemplateDesc, obj.Desc, DbType.String, 1000));
                // VisibilityID goes as Int32 and DomainID as Int64, so the Template properties
                // must convert to those types; neither is range-checked here.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pVisibilityID, obj.VisibilityID, DbType.Int32));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pDomainID, obj.DomainID, DbType.Int64));
                // Each component parameter follows one pattern. List.Find returns the first
                // RawComponent whose UsageRef equals the enum member's name, compared with
                // String.Equals, which is ordinal and case-sensitive, and its Data is sent. A
                // component with UsageRef "emailFrom" matches ComptUsageRef.emailFrom, but
                // "EmailFrom" does not. With no match Find returns null and reading .Data throws
                // NullReferenceException; a component whose UsageRef is null throws when Equals is
                // called on it. Later duplicates are ignored.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pEmailFrom, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailFrom.ToString()); }).Data, DbType.String, -1));
                // The email entries all use the same lookup and are all declared DbType.String, so
                // each component's Data must be usable as a string parameter value.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pEmailSubject, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailSubject.ToString()); }).Data, DbType.String, -1));
                // emailBody and emailImageFileName are looked up independently, so a template may
                // give one without affecting how the other is found.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pEmailBody, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBody.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pEmailImageFileName, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailImageFileName.ToString()); }).Data, DbType.String, -1));
                // The border texts and their Loc entries are interleaved as Text1, Text2, Loc1,
                // Loc2, Text3, Text4, Loc3, Loc4. The parameter constant and the enum member on
                // each line must name the same slot, since nothing checks that they agree.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pEmailBorderText1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBorderText1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pEmailBorderText2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBorderText2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pEmailBorderTextLoc1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBorderTextLoc1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pEmailBorderTextLoc2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBorderTextLoc2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pEmailBorderText3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBorderText3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pEmailBorderText4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBorderText4.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pEmailBorderTextLoc3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBorderTextLoc3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pEmailBorderTextLoc4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBorderTextLoc4.ToString()); }).Data, DbType.String, -1));
                // emailBodyFormat is the last email entry and, like every component value, is
                // bound as a string rather than a typed value.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pEmailBodyFormat, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBodyFormat.ToString()); }).Data, DbType.String, -1));
                // The fax group starts here with the same Find-and-read pattern. A ComponentList
                // that lacks any single one of these fax entries fails the whole Create, not just
                // the fax part, because the null dereference aborts the list build.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxHeader, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxHeader.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxFooter, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxFooter.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxDialPrefix, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxDialPrefix.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxDialSuffix, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxDialSuffix.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxSubject, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxSubject.ToString()); }).Data, DbType.String, -1));
                // faxNote and faxCoverPage are separate lookups; each must exist in the list even
                // if the template does not use it.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxNote, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxNote.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxCoverPage, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxCoverPage.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxImageFileName, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxImageFileName.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxPriority, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxPriority.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxRecipient, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxRecipient.ToString()); }).Data, DbType.String, -1));
                // faxIsRaw is bound as DbType.String like the rest, not as a Boolean, and
                // faxPriority above is likewise not numeric.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxIsRaw, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxIsRaw.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxUserProfile, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxUserProfile.ToString()); }).Data, DbType.String, -1));
                // Fax border entries repeat the email layout: two texts, then two Loc entries,
                // then two texts, then two Loc entries.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxBorderText1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxBorderText1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxBorderText2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxBorderText2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxBorderTextLoc1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxBorderTextLoc1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxBorderTextLoc2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxBorderTextLoc2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxBorderText3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxBorderText3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxBorderText4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxBorderText4.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxBorderTextLoc3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxBorderTextLoc3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFaxBorderTextLoc4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxBorderTextLoc4.ToString()); }).Data, DbType.String, -1));
                // Create lists the Http border entries before the query strings, report body and
                // method, and Update lists the same entries in another order. Each parameter
                // carries its own name constant, so keep the constant and the enum member paired
                // when reordering.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pHttpBorderText1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpBorderText1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pHttpBorderText2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpBorderText2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pHttpBorderText3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpBorderText3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pHttpBorderText4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpBorderText4.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pHttpBorderTextLoc1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpBorderTextLoc1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pHttpBorderTextLoc2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpBorderTextLoc2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pHttpBorderTextLoc3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpBorderTextLoc3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pHttpBorderTextLoc4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpBorderTextLoc4.ToString()); }).Data, DbType.String, -1));
                // httpQueryString, httpReportBody, httpImageQueryString and httpMethod each take
                // the Data of the first matching component, sent unchanged with no check on its
                // content here.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pHttpQueryString, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpQueryString.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pHttpReportBody, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpReportBody.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pHttpImageQueryString, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpImageQueryString.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pHttpMethod, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpMethod.ToString()); }).Data, DbType.String, -1));
                // The Ftp group follows the same eight-entry border layout and then adds trigger,
                // document and report file names and a report body.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFtpBorderText1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpBorderText1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFtpBorderText2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpBorderText2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFtpBorderTextLoc1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpBorderTextLoc1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFtpBorderTextLoc2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpBorderTextLoc2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFtpBorderText3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpBorderText3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFtpBorderText4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpBorderText4.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFtpBorderTextLoc3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpBorderTextLoc3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFtpBorderTextLoc4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpBorderTextLoc4.ToString()); }).Data, DbType.String, -1));
                // The three Ftp file names are separate components, so the same text can be given
                // to all three or each can differ.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFtpTriggerFileName, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpTriggerFileName.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFtpDocumentFileName, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpDocumentFileName.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFtpReportFileName, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpReportFileName.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFtpReportBody, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpReportBody.ToString()); }).Data, DbType.String, -1));
                // The File group puts its file names and report body first and its border entries
                // after, the reverse of the Ftp group's order in this method.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFileDocumentFileName, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileDocumentFileName.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFileReportFileName, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileReportFileName.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFileReportBody, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileReportBody.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFileTriggerFileName, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileTriggerFileName.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFileBorderText1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileBorderText1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFileBorderText2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileBorderText2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFileBorderTextLoc1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileBorderTextLoc1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFileBorderTextLoc2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileBorderTextLoc2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFileBorderText3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileBorderText3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFileBorderText4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileBorderText4.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFileBorderTextLoc3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileBorderTextLoc3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pFileBorderTextLoc4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileBorderTextLoc4.ToString()); }).Data, DbType.String, -1));
                // The Print group has the usual eight border entries followed by
                // printBannerPageBody and printWith.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pPrintBorderText1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBorderText1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pPrintBorderText2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBorderText2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pPrintBorderTextLoc1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBorderTextLoc1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pPrintBorderTextLoc2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBorderTextLoc2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pPrintBorderText3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBorderText3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pPrintBorderText4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBorderText4.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pPrintBorderTextLoc3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBorderTextLoc3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pPrintBorderTextLoc4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBorderTextLoc4.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pPrintBannerPageBody, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBannerPageBody.ToString()); }).Data, DbType.String, -1));
                // printWith is the last component input; any parameter added after it must also be
                // added to Update's list if both procedures are to receive it.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_cr.pPrintWith, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printWith.ToString()); }).Data, DbType.String, -1));
                // pResultID is an Int32 output passed with a null initial value and read after
                // ExecuteSP returns. Its value decides, in the finally block, whether an
                // action-trail entry is written.
                inputParamList.Add(new OutputDataParameter(SP_fxsp_Template_cr.pResultID, null, DbType.Int32));
                // pTemplateID is an Int64 output, also starting null, that Create copies to
                // obj.TemplateID after the call when it is not blank. Update has no such output
                // because the ID comes in on the object.
                inputParamList.Add(new OutputDataParameter(SP_fxsp_Template_cr.pTemplateID, null, DbType.Int64));

                // Runs the procedure named by SP_fxsp_Template_cr.SP_Name with the whole
                // collection on _ConnStr. Any exception it raises skips the reads below, so
                // _ResultID keeps the value it had before this call and obj.TemplateID is left as
                // the caller passed it.
                DbUtil.ExecuteSP(SP_fxsp_Template_cr.SP_Name, inputParamList, _ConnStr);
                // Convert.ToInt32 on a null Value gives 0, which suppresses the trail entry, and a
                // non-numeric value throws and is caught below. The code is kept in the instance
                // field rather than a local so that the finally block can see it.
                _ResultID = Convert.ToInt32(inputParamList[SP_fxsp_Template_cr.pResultID].Value);

                // Value.ToString() is trimmed and tested with IsNullOrWhiteSpace, so a DBNull
                // output, whose ToString is an empty string, leaves obj.TemplateID unchanged. A
                // null Value throws at this point, since ToString is called on it directly. A
                // value of 42 passes the test, converts with Convert.ToInt64 and becomes the
                // template's ID.
                if (!String.IsNullOrWhiteSpace(inputParamList[SP_fxsp_Template_cr.pTemplateID].Value.ToString().Trim()))
                    obj.TemplateID = Convert.ToInt64(inputParamList[SP_fxsp_Template_cr.pTemplateID].Value); //pTemplateID
            }
            catch (Exception ex)
            {
                // Create logs at ErrorLevel.Critical, Update and Move at Alert, and Delete at
                // Warning. The log call runs before the rethrow, so the failure is recorded even
                // if the caller later swallows the exception.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Template, ErrorLevel.Critical);
                // Rethrows the same exception object, so the caller still receives the failure
                // after it has been logged; the finally block below runs either way.
                throw ex;
            }
            finally
            {
                // The action trail is written only for a positive result code, on success and on
                // failure alike, because finally runs in both cases. It receives the result code,
                // the acting user, an empty string, the template ID as text and the caller's IP
                // address. Because _ResultID lives on the instance, the test reads whatever the
                // last assignment on this object left there.
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, String.Empty, obj.TemplateID.ToString(), _IPAddr);
            }

            // Reached only when no exception escaped. It reads the object, so it returns the ID
            // copied above or, if that copy was skipped, the ID the caller had set.
            return obj.TemplateID;
        }

        /// <summary>
        /// Sends the same component set as Create to SP_fxsp_Template_upd, with obj.TemplateID as
        /// its first input, and returns nothing. The only result kept is the code in _ResultID,
        /// which drives the trail entry. A ComponentList that lacks any one usage reference fails
        /// the whole update with NullReferenceException, logged at Alert.
        /// </summary>
        public void Update(Template obj)
        {
            // As in Create, the component lookups are inside the try, so a missing component is
            // logged as a template error before it propagates.
            try
            {
                // Read once; the same first-match, case-sensitive lookup as in Create applies to
                // every component parameter below.
                List<RawComponent> cmptList = obj.ComponentList;

                // Input and output parameters share this collection, and the result code is read
                // back from it by name after the call.
                DataParameterCollection inputParamList = new DataParameterCollection();
                // The ID is read from the object and sent as Int64. This method does not change
                // it, and it is also the text written to the action trail.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pTemplateID, obj.TemplateID, DbType.Int64));
                // Name and description keep the same 50 and 1000 sizes used in Create, so both
                // methods send identical widths for the shared fields.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pTemplateName, obj.Name, DbType.String, 50));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pTemplateDesc, obj.Desc, DbType.String, 1000));
                // VisibilityID and DomainID are sent with the same types as in Create: Int32 and
                // Int64.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pVisibilityID, obj.VisibilityID, DbType.Int32));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pDomainID, obj.DomainID, DbType.Int64));
                // From here the component parameters repeat Create's list with the _upd constants.
                // Each line must pair the _upd parameter with the matching enum member, since a
                // mismatch sends one component's Data under another parameter's name.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pEmailFrom, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailFrom.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pEmailSubject, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailSubject.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pEmailBody, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBody.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pEmailImageFileName, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailImageFileName.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pEmailBorderText1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBorderText1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pEmailBorderText2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBorderText2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pEmailBorderTextLoc1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBorderTextLoc1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pEmailBorderTextLoc2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBorderTextLoc2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pEmailBorderText3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBorderText3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pEmailBorderText4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBorderText4.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pEmailBorderTextLoc3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBorderTextLoc3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pEmailBorderTextLoc4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBorderTextLoc4.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pEmailBodyFormat, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.emailBodyFormat.ToString()); }).Data, DbType.String, -1));
                // Fax entries use the same lookup; a duplicate UsageRef in the list still resolves
                // to its first occurrence.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxHeader, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxHeader.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxFooter, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxFooter.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxDialPrefix, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxDialPrefix.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxDialSuffix, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxDialSuffix.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxSubject, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxSubject.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxNote, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxNote.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxCoverPage, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxCoverPage.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxImageFileName, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxImageFileName.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxPriority, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxPriority.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxRecipient, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxRecipient.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxIsRaw, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxIsRaw.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxUserProfile, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxUserProfile.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxBorderText1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxBorderText1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxBorderText2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxBorderText2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxBorderTextLoc1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxBorderTextLoc1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxBorderTextLoc2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxBorderTextLoc2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxBorderText3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxBorderText3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxBorderText4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxBorderText4.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxBorderTextLoc3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxBorderTextLoc3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFaxBorderTextLoc4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.faxBorderTextLoc4.ToString()); }).Data, DbType.String, -1));
                // Here the Http query strings, report body and method come before the Http border
                // entries, the reverse of Create. Each value is still found by its own UsageRef,
                // so the same component reaches the same-named parameter in both methods.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pHttpQueryString, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpQueryString.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pHttpReportBody, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpReportBody.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pHttpImageQueryString, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpImageQueryString.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pHttpMethod, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpMethod.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pHttpBorderText1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpBorderText1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pHttpBorderText2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpBorderText2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pHttpBorderTextLoc1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpBorderTextLoc1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pHttpBorderTextLoc2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpBorderTextLoc2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pHttpBorderText3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpBorderText3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pHttpBorderText4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpBorderText4.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pHttpBorderTextLoc3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpBorderTextLoc3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pHttpBorderTextLoc4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.httpBorderTextLoc4.ToString()); }).Data, DbType.String, -1));
                // In Update the Ftp file names and report body also come before the Ftp border
                // entries, again the reverse of Create's order.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFtpTriggerFileName, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpTriggerFileName.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFtpDocumentFileName, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpDocumentFileName.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFtpReportFileName, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpReportFileName.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFtpReportBody, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpReportBody.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFtpBorderText1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpBorderText1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFtpBorderText2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpBorderText2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFtpBorderTextLoc1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpBorderTextLoc1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFtpBorderTextLoc2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpBorderTextLoc2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFtpBorderText3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpBorderText3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFtpBorderText4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpBorderText4.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFtpBorderTextLoc3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpBorderTextLoc3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFtpBorderTextLoc4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.ftpBorderTextLoc4.ToString()); }).Data, DbType.String, -1));
                // The File and Print groups keep the same order as in Create.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFileDocumentFileName, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileDocumentFileName.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFileReportFileName, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileReportFileName.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFileReportBody, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileReportBody.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFileTriggerFileName, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileTriggerFileName.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFileBorderText1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileBorderText1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFileBorderText2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileBorderText2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFileBorderTextLoc1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileBorderTextLoc1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFileBorderTextLoc2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileBorderTextLoc2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFileBorderText3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileBorderText3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFileBorderText4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileBorderText4.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFileBorderTextLoc3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileBorderTextLoc3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pFileBorderTextLoc4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.fileBorderTextLoc4.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pPrintBorderText1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBorderText1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pPrintBorderText2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBorderText2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pPrintBorderTextLoc1, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBorderTextLoc1.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pPrintBorderTextLoc2, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBorderTextLoc2.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pPrintBorderText3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBorderText3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pPrintBorderText4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBorderText4.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pPrintBorderTextLoc3, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBorderTextLoc3.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pPrintBorderTextLoc4, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBorderTextLoc4.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pPrintBannerPageBody, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printBannerPageBody.ToString()); }).Data, DbType.String, -1));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_upd.pPrintWith, cmptList.Find(delegate (RawComponent c) { return c.UsageRef.Equals(IF.Cfg.ComptUsageRef.printWith.ToString()); }).Data, DbType.String, -1));
                // The only output is the Int32 result code; no ID comes back, so this method does
                // not modify obj.
                inputParamList.Add(new OutputDataParameter(SP_fxsp_Template_upd.pResultID, null, DbType.Int32));

                // Runs the procedure named by SP_fxsp_Template_upd.SP_Name. An exception here
                // skips the read below and leaves _ResultID at its earlier value.
                DbUtil.ExecuteSP(SP_fxsp_Template_upd.SP_Name, inputParamList, _ConnStr);
                // Converted the same way as in Create. A null Value gives 0 and no trail entry,
                // and a positive code such as 3 leads to a trail entry for obj.TemplateID.
                _ResultID = Convert.ToInt32(inputParamList[SP_fxsp_Template_upd.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Update failures are logged at ErrorLevel.Alert before the rethrow, under the
                // same ErrorGroup.Template as the other methods.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Template, ErrorLevel.Alert);
                // The caller receives the same exception after it has been logged.
                throw ex;
            }
            finally
            {
                // Same rule as in Create: a positive _ResultID writes one trail entry naming
                // obj.TemplateID, and this check also runs after a failure.
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, String.Empty, obj.TemplateID.ToString(), _IPAddr);
            }
        }

        /// <summary>
        /// Sends only the ID and a result-code output to SP_fxsp_Template_rmv. Unlike Create and
        /// Update it needs no Template object, so the trail entry uses the templateID argument
        /// directly. Failures are logged at Warning.
        /// </summary>
        public void Delete(long templateID)
        {
            // With no component list involved, the only failures this try can see come from the
            // procedure call and the result conversion.
            try
            {
                DataParameterCollection inputParamList = new DataParameterCollection();
                // The argument is passed unchecked as Int64; a zero or negative ID goes to the
                // procedure as it is.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_rmv.pTemplateID, templateID, DbType.Int64));
                // Result-code output, read by name after the call in the same way as in the other
                // methods.
                inputParamList.Add(new OutputDataParameter(SP_fxsp_Template_rmv.pResultID, null, DbType.Int32));

                // Runs the procedure named by SP_fxsp_Template_rmv.SP_Name; a failure skips the
                // result read and goes to the catch block.
                DbUtil.ExecuteSP(SP_fxsp_Template_rmv.SP_Name, inputParamList, _ConnStr);
                // For example, a code of 7 triggers a trail entry for templateID, while 0 or a
                // null Value does not.
                _ResultID = Convert.ToInt32(inputParamList[SP_fxsp_Template_rmv.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Warning level for Delete failures; the exception is still rethrown, so the
                // caller always sees a failed delete.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Template, ErrorLevel.Warning);
                throw ex;
            }
            finally
            {
                // Logs templateID.ToString(), so the trail shows the ID as the caller gave it, for
                // example "15" for 15.
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, String.Empty, templateID.ToString(), _IPAddr);
            }
        }

        /// <summary>
        /// Sends a template ID and a target domain ID to SP_fxsp_Template_mov and keeps the
        /// returned result code. No Template object is read or changed here, so any DomainID a
        /// caller holds in memory stays as it was.
        /// </summary>
        public void Move(long templateID, long newDomainID)
        {
            // Only the procedure call and the result conversion can fail inside this try.
            try
            {
                // Two inputs and one output share the collection; the output is read back from it
                // by name.
                DataParameterCollection inputParamList = new DataParameterCollection();
                // Both IDs are sent unchecked as Int64. A move to the domain the template already
                // has is not filtered out here, and any handling of that case is left to the
                // procedure.
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_mov.pTemplateID, templateID, DbType.Int64));
                inputParamList.Add(new InputDataParameter(SP_fxsp_Template_mov.pMoveToDomainID, newDomainID, DbType.Int64));
                // The result code again decides whether the finally block writes a trail entry.
                inputParamList.Add(new OutputDataParameter(SP_fxsp_Template_mov.pResultID, null, DbType.Int32));

                // Runs the procedure named by SP_fxsp_Template_mov.SP_Name; an exception skips the
                // read below and leaves _ResultID unchanged.
                DbUtil.ExecuteSP(SP_fxsp_Template_mov.SP_Name, inputParamList, _ConnStr);
                // A null Value converts to 0 and gives no trail entry; a positive code records the
                // move.
                _ResultID = Convert.ToInt32(inputParamList[SP_fxsp_Template_mov.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Move failures are logged at Alert, the same level as Update, and then rethrown.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Template, ErrorLevel.Alert);
                throw ex;
            }
            finally
            {
                // The trail entry records only templateID, not newDomainID, so the target domain
                // does not appear in this log call.
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, String.Empty, templateID.ToString(), _IPAddr);
            }
        }

        #endregion
    }
}
