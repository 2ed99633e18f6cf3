/*
 * Wraps three stored-procedure calls that create, update and remove printer configuration rows.
 * Each method fills a DataParameterCollection with named parameters from the statically imported
 * SP_fxsp_Printer class. It runs them through DbUtil.ExecuteSP with the connection string held by
 * BaseBL and copies the procedure's result ID output into the shared base._ResultID field.
 * Failures are written to the error log under the PRINTER group and rethrown. The finally block
 * writes an action-trail entry, tagged with the base user ID and IP address, only when that result
 * ID is positive.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using BRIRONIX.DL.DC;
using static BRIRONIX.DL.Lib.SP.SP_fxsp_Printer;

using BRIRONIX.Log;
using BRIRONIX.Entity.Cfg;

namespace BRIRONIX.BL.Cfg
{
    /// <summary>
    /// One instance carries the user ID, IP address and connection string given at construction,
    /// and each completed call overwrites base._ResultID with that call's outcome.
    /// </summary>
    public class PrinterBL : BaseBL,IF.Cfg.IPrinterBL
    {
        #region Constructor
        /// <summary>
        /// Adds nothing of its own; all three values go to BaseBL, and the methods below read them
        /// back as _UserID, _IPAddr and _ConnStr.
        /// </summary>
        public PrinterBL(long userID, string ipAddr, DbConnectionString connStr)
            : base(userID, ipAddr, connStr)
        {
        }
        #endregion

        #region implementation

        /// <summary>
        /// Inserts a printer from the entity's fields; the method returns nothing, and its outcome
        /// is the result ID left in base._ResultID.
        /// </summary>
        public void Create(Printer obj)
        {
            try
            {
                #region exe sp
                // String parameters carry explicit sizes, such as 256 for label, server, printer
                // and network domain names and 4000 for the banner page value, which set the
                // declared width of each value passed to the procedure.
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(pDomainID, obj.DomainID, DbType.Int64));
                dpc.Add(new InputDataParameter(pPrinterLabel, obj.Label, DbType.String, 256));
                dpc.Add(new InputDataParameter(pIsActive, obj.IsActive, DbType.Boolean));
                dpc.Add(new InputDataParameter(pVisibilityID, obj.VisibilityID, DbType.Int32));
                dpc.Add(new InputDataParameter(pServerName, obj.ServerName, DbType.String, 256));
                dpc.Add(new InputDataParameter(pPrinterName, obj.Name, DbType.String, 256));
                dpc.Add(new InputDataParameter(pPageSize, obj.PageSize, DbType.String, 25));
                dpc.Add(new InputDataParameter(pFontName, obj.FontName, DbType.String, 50));
                dpc.Add(new InputDataParameter(pFontSize, obj.FontSize, DbType.Int32));
                dpc.Add(new InputDataParameter(pFontWeight, obj.FontWeight, DbType.Int32));
                // Margins travel as strings of up to 10 characters rather than numbers, so any
                // unit or format inside them is left to the procedure and the entity.
                dpc.Add(new InputDataParameter(pHorizontalMargin, obj.HorizontalMargin, DbType.String, 10));
                dpc.Add(new InputDataParameter(pVerticalMargin, obj.VerticalMargin, DbType.String, 10));
                dpc.Add(new InputDataParameter(pPrintDuplex, obj.PrintDuplex, DbType.Int32));
                dpc.Add(new InputDataParameter(pNetDomainName, obj.NetworkDomain, DbType.String, 256));
                dpc.Add(new InputDataParameter(pNetUserName, obj.NetworkUserName, DbType.String, 100));
                dpc.Add(new InputDataParameter(pNetUserPwd, obj.NetworkUserPwd, DbType.String, 100));
                dpc.Add(new InputDataParameter(pAllowBannerPage, obj.AllowBannerPage, DbType.Boolean));
                dpc.Add(new InputDataParameter(pBannerPageValue, obj.BannerPageValue, DbType.String, 4000));
                dpc.Add(new InputDataParameter(pDesc, obj.Description, DbType.String, 100));
                // Filled by the procedure; it starts as null and is read back only after ExecuteSP
                // returns.
                dpc.Add(new OutputDataParameter(pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_Create, dpc, this._ConnStr);

                // Convert.ToInt32 turns a null output into 0, which then skips the action trail
                // below.
                base._ResultID = Convert.ToInt32(dpc[pResultID].Value);

                #endregion
            }
            catch (Exception ex)
            {
                // The error is logged with the CREATE level before rethrowing, and the finally
                // block still runs afterwards.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.PRINTER, ErrorLevel.CREATE);
                throw ex;
            }
            finally
            {
                // Only a positive result ID writes a trail entry; zero or a negative value writes
                // none.
                if (base._ResultID > 0)
                {
                    // The create trail uses the domain ID as its reference value, whereas Update
                    // and Delete use the printer ID.
                    LoggerManager.LogActionTrail(this._ConnStr, base._ResultID, base._UserID, string.Empty, obj.DomainID.ToString(), this._IPAddr);
                }
            }
        }

        /// <summary>
        /// Sends the same parameter set as Create plus the printer ID that selects the row, to
        /// SP_Update; the domain ID is still passed.
        /// </summary>
        public void Update(Printer obj)
        {
            try
            {
                #region exe sp

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(pPrinterID, obj.PrinterID, DbType.Int32));
                dpc.Add(new InputDataParameter(pPrinterLabel, obj.Label, DbType.String, 256));
                dpc.Add(new InputDataParameter(pDomainID, obj.DomainID, DbType.Int64));
                dpc.Add(new InputDataParameter(pIsActive, obj.IsActive, DbType.Boolean));
                dpc.Add(new InputDataParameter(pVisibilityID, obj.VisibilityID, DbType.Int32));
                dpc.Add(new InputDataParameter(pServerName, obj.ServerName, DbType.String, 256));
                dpc.Add(new InputDataParameter(pPrinterName, obj.Name, DbType.String, 256));
                dpc.Add(new InputDataParameter(pPageSize, obj.PageSize, DbType.String, 25));
                dpc.Add(new InputDataParameter(pFontName, obj.FontName, DbType.String, 50));
                dpc.Add(new InputDataParameter(pFontSize, obj.FontSize, DbType.Int32));
                dpc.Add(new InputDataParameter(pFontWeight, obj.FontWeight, DbType.Int32));
                dpc.Add(new InputDataParameter(pHorizontalMargin, obj.HorizontalMargin, DbType.String, 10));
                dpc.Add(new InputDataParameter(pVerticalMargin, obj.VerticalMargin, DbType.String, 10));
                dpc.Add(new InputDataParameter(pPrintDuplex, obj.PrintDuplex, DbType.Int32));
                dpc.Add(new InputDataParameter(pNetDomainName, obj.NetworkDomain, DbType.String, 256));
                dpc.Add(new InputDataParameter(pNetUserName, obj.NetworkUserName, DbType.String, 100));
                dpc.Add(new InputDataParameter(pNetUserPwd, obj.NetworkUserPwd, DbType.String, 100));
                dpc.Add(new InputDataParameter(pAllowBannerPage, obj.AllowBannerPage, DbType.Boolean));
                dpc.Add(new InputDataParameter(pBannerPageValue, obj.BannerPageValue, DbType.String, 4000));
                dpc.Add(new InputDataParameter(pDesc, obj.Description, DbType.String, 100));
                dpc.Add(new OutputDataParameter(pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_Update, dpc, this._ConnStr);

                base._ResultID = Convert.ToInt32(dpc[pResultID].Value);

                #endregion
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.PRINTER, ErrorLevel.UPDATE);
                throw ex;
            }
            finally
            {
                if (base._ResultID > 0)
                {
                    LoggerManager.LogActionTrail(this._ConnStr, base._ResultID, base._UserID, string.Empty, obj.PrinterID.ToString(), this._IPAddr);
                }
            }
        }

        /// <summary>
        /// Needs only the printer ID; SP_Remove decides what removal does and reports the outcome
        /// through the result ID.
        /// </summary>
        public void Delete(int printerID)
        {
            try
            {
                #region exe sp

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(pPrinterID, printerID, DbType.Int32));
                dpc.Add(new OutputDataParameter(pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_Remove, dpc, this._ConnStr);

                base._ResultID = Convert.ToInt32(dpc[pResultID].Value);

                #endregion
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.PRINTER, ErrorLevel.DELETE);
                throw ex;
            }
            finally
            {
                if (base._ResultID > 0)
                {
                    LoggerManager.LogActionTrail(this._ConnStr, base._ResultID, base._UserID, string.Empty, printerID.ToString(), this._IPAddr);
                }
            }
        }

        #endregion
    }
}
