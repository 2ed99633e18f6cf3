/*
 * Writes fax routing rules through one stored procedure per call, covering inbound routes,
 * outbound routes and the attempts attached to an outbound route. Each method builds a new
 * parameter collection from an entity or its arguments, adds an Int32 output parameter, runs the
 * procedure with DbUtil.ExecuteSP on the inherited connection string, and copies that output into
 * the inherited _ResultID field. No method returns a value, so the outcome of the latest call is
 * left in that shared field. A failure is logged under an error group for the route kind and
 * rethrown. The finally block writes an action trail entry only when _ResultID is positive.
 */
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.Log;
using System;

namespace BRIRONIX.BL.Fax
{
    /// <summary>
    /// Adds no fields of its own; _UserID, _IPAddr, _ConnStr and _ResultID all come from BaseBL and
    /// are shared by every method on the instance.
    /// </summary>
    public class RouteRule : BaseBL, BRIRONIX.BL.IF.Fax.IRouteRule
    {
        /// <summary>
        /// The three values go to the base class and come back as _UserID, _IPAddr and _ConnStr.
        /// Every procedure call, error log and trail entry below reads them, so one instance acts
        /// for a single user, address and database.
        /// </summary>
        public RouteRule(Int64 userID, String ipAddr, DbConnectionString connStr)
            : base(userID, ipAddr, connStr)
        { }

        /// <summary>
        /// Inserts an inbound route from an IBRoute. No route ID is sent, so the output parameter
        /// is the only value read back from the procedure.
        /// </summary>
        public void CreateInbound(BRIRONIX.Entity.Fax.IBRoute obj)
        {
            try
            {
                // A new collection on each call keeps parameters and output values from earlier
                // calls on this instance out of this one.
                BRIRONIX.DL.DC.DataParameterCollection dpCollection = new DataParameterCollection();

                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_cr.pIsActive, obj.IsActive, System.Data.DbType.Boolean));
                // Priority goes through as an Int32 with no range check here, so the procedure
                // alone decides which values are valid.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_cr.pPriority, obj.Priority, System.Data.DbType.Int32));

                // DestTypeID is declared as DbType.Byte on create and update, which gives a range
                // of 0 to 255; UpdateInboundStatus sends the same kind of value as Int32.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_cr.pDestTypeID, obj.DestTypeID, System.Data.DbType.Byte));
                // The entity's DestExprID fills the pDestExpr parameter as a string of up to 255
                // characters. UpdateInboundStatus sends pDestExpr as an Int64 instead.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_cr.pDestExpr, obj.DestExprID, System.Data.DbType.String, 255));
                // Inbound RouteByString is sized 4000 characters, while the outbound procedures
                // size the same parameter at 1000.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_cr.pRouteByString, obj.RouteByString, System.Data.DbType.String, 4000));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_cr.pIsRestrict, obj.IsRestrict, System.Data.DbType.Boolean));
                // SyncObjectID is sent only on create; the update procedure receives no such
                // parameter.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_cr.pSyncObjectID, obj.SyncObjectID, System.Data.DbType.String, 255));

                // ValidDay is limited to 15 characters. The begin and end times below are limited
                // to 5 each, so a value such as "08:30" uses the full width.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_cr.pValidDay, obj.ValidDay, System.Data.DbType.String, 15));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_cr.pValidBeginTime, obj.ValidBeginTime, System.Data.DbType.String, 5));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_cr.pValidEndTime, obj.ValidEndTime, System.Data.DbType.String, 5));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_cr.pAllowLoopBack, obj.AllowLoopBack, System.Data.DbType.Boolean));

                // The output parameter starts as null and is expected to be filled by the
                // procedure; every method in this class reads its result the same way.
                dpCollection.Add(new BRIRONIX.DL.DC.OutputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_cr.pResultID, null, System.Data.DbType.Int32));

                // Runs with the connection string from the constructor. Any exception from the
                // database call skips the result read and goes to the catch block.
                BRIRONIX.DL.DC.DbUtil.ExecuteSP(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_cr.SP_Name, dpCollection, this._ConnStr);

                // Convert.ToInt32 turns a null Value into 0, and with a 0 the finally block writes
                // no trail entry.
                _ResultID = Convert.ToInt32(dpCollection[BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_cr.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Creation failures are logged at Debug level under Route_Inbound. Update failures
                // use Warning and removals use Error, so the level depends on the operation.
                BRIRONIX.Log.LoggerManager.LogError(this._ConnStr, ex, BRIRONIX.Log.ErrorGroup.Route_Inbound, BRIRONIX.Log.ErrorLevel.Debug);

                // Rethrowing lets the caller see the failure after it has been logged; the finally
                // block still runs before the exception leaves the method.
                throw ex;
            }
            finally
            {
                // Only a positive result gets a trail entry. For example, a result of 17 writes an
                // entry, while 0 or -1 writes none. Creates pass String.Empty where updates and
                // removals pass the record ID.
                if (_ResultID > 0)
                    BRIRONIX.Log.LoggerManager.LogActionTrail(this._ConnStr, _ResultID, this._UserID, String.Empty, String.Empty, this._IPAddr);
            }
        }

        /// <summary>
        /// Rewrites an existing inbound route identified by obj.IBRouteID, sending the same fields
        /// as create except SyncObjectID.
        /// </summary>
        public void UpdateInbound(BRIRONIX.Entity.Fax.IBRoute obj)
        {
            try
            {
                BRIRONIX.DL.DC.DataParameterCollection dpCollection = new DataParameterCollection();

                // IBRouteID is the key that selects the row to change; it is also the ID text
                // written to the trail.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_upd.pIBRouteID, obj.IBRouteID, System.Data.DbType.Int32));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_upd.pIsActive, obj.IsActive, System.Data.DbType.Boolean));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_upd.pPriority, obj.Priority, System.Data.DbType.Int32));

                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_upd.pDestTypeID, obj.DestTypeID, System.Data.DbType.Byte));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_upd.pDestExpr, obj.DestExprID, System.Data.DbType.String, 255));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_upd.pRouteByString, obj.RouteByString, System.Data.DbType.String, 4000));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_upd.pIsRestrict, obj.IsRestrict, System.Data.DbType.Boolean));

                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_upd.pValidDay, obj.ValidDay, System.Data.DbType.String, 15));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_upd.pValidBeginTime, obj.ValidBeginTime, System.Data.DbType.String, 5));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_upd.pValidEndTime, obj.ValidEndTime, System.Data.DbType.String, 5));
                // AllowLoopBack is sent on both inbound create and update but never by the
                // outbound methods.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_upd.pAllowLoopBack, obj.AllowLoopBack, System.Data.DbType.Boolean));

                // As on create, the result comes back only through this output parameter; it is
                // not read from the entity.
                dpCollection.Add(new BRIRONIX.DL.DC.OutputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_upd.pResultID, null, System.Data.DbType.Int32));

                BRIRONIX.DL.DC.DbUtil.ExecuteSP(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_upd.SP_Name, dpCollection, this._ConnStr);

                _ResultID = Convert.ToInt32(dpCollection[BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_upd.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Update failures are logged at Warning level, one step above create.
                BRIRONIX.Log.LoggerManager.LogError(this._ConnStr, ex, BRIRONIX.Log.ErrorGroup.Route_Inbound, BRIRONIX.Log.ErrorLevel.Warning);

                throw ex;
            }
            finally
            {
                // obj.IBRouteID is converted to text so the trail records which route was changed,
                // alongside the result ID.
                if (_ResultID > 0)
                    BRIRONIX.Log.LoggerManager.LogActionTrail(this._ConnStr, _ResultID, this._UserID, String.Empty, obj.IBRouteID.ToString(), this._IPAddr);
            }
        }

        /// <summary>
        /// Removes an inbound route using only its ID; nothing else about the route is sent.
        /// </summary>
        public void DeleteInbound(Int32 routeID)
        {
            try
            {
                BRIRONIX.DL.DC.DataParameterCollection dpCollection = new DataParameterCollection();

                // The routeID argument is passed unchanged as Int32, so a nonexistent ID is left
                // for the procedure to report through its result.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_rmv.pIBRouteID, routeID, System.Data.DbType.Int32));

                dpCollection.Add(new BRIRONIX.DL.DC.OutputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_rmv.pResultID, null, System.Data.DbType.Int32));

                BRIRONIX.DL.DC.DbUtil.ExecuteSP(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_rmv.SP_Name, dpCollection, this._ConnStr);

                _ResultID = Convert.ToInt32(dpCollection[BRIRONIX.DL.Lib.SP.SP_fxsp_Route_IB_rmv.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Removal failures are logged at Error level, the highest of the three used for
                // inbound routes.
                BRIRONIX.Log.LoggerManager.LogError(this._ConnStr, ex, BRIRONIX.Log.ErrorGroup.Route_Inbound, BRIRONIX.Log.ErrorLevel.Error);

                throw ex;
            }
            finally
            {
                // The removed route's ID is recorded as text, so the trail keeps a reference after
                // the row itself is gone.
                if (_ResultID > 0)
                    BRIRONIX.Log.LoggerManager.LogActionTrail(this._ConnStr, _ResultID, this._UserID, String.Empty, routeID.ToString(), this._IPAddr);
            }
        }

        /// <summary>
        /// Sets the active flag on inbound routes matched by destination expression and type,
        /// rather than by route ID.
        /// </summary>
        public void UpdateInboundStatus(Int64 destExpr, Int32 destTypeID, Boolean isActive)
        {
            try
            {
                BRIRONIX.DL.DC.DataParameterCollection dpCollection = new DataParameterCollection();

                // destExpr is sent as Int64 here, unlike the 255-character string that create and
                // update send for the same parameter name.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_RIB_Status_upd_byExpr.pDestExpr, destExpr, System.Data.DbType.Int64));
                // destTypeID is sent as Int32 here, against the Byte used for DestTypeID on create
                // and update.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_RIB_Status_upd_byExpr.pDestTypeID, destTypeID, System.Data.DbType.Int32));
                // isActive is the only value this procedure changes; the other two inputs select
                // the rows.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_RIB_Status_upd_byExpr.pIsActive, isActive, System.Data.DbType.Boolean));

                dpCollection.Add(new BRIRONIX.DL.DC.OutputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_RIB_Status_upd_byExpr.pResultID, null, System.Data.DbType.Int32));

                BRIRONIX.DL.DC.DbUtil.ExecuteSP(BRIRONIX.DL.Lib.SP.SP_fxsp_RIB_Status_upd_byExpr.SP_Name, dpCollection, this._ConnStr);

                _ResultID = Convert.ToInt32(dpCollection[BRIRONIX.DL.Lib.SP.SP_fxsp_RIB_Status_upd_byExpr.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Logged under Route_Inbound at Error level, the same as a removal.
                BRIRONIX.Log.LoggerManager.LogError(this._ConnStr, ex, BRIRONIX.Log.ErrorGroup.Route_Inbound, BRIRONIX.Log.ErrorLevel.Error);

                throw ex;
            }
            finally
            {
                // The trail records destExpr as text, because this call has no single route ID to
                // record.
                if (_ResultID > 0)
                    BRIRONIX.Log.LoggerManager.LogActionTrail(this._ConnStr, _ResultID, this._UserID, String.Empty, destExpr.ToString(), this._IPAddr);
            }
        }

        /// <summary>
        /// Inserts an outbound route from an OBRoute, including server selection, port assignment,
        /// time window, two remote credential pairs and an optional priority override.
        /// </summary>
        public void CreateOutbound(BRIRONIX.Entity.Fax.OBRoute obj)
        {
            try
            {
                BRIRONIX.DL.DC.DataParameterCollection dpCollection = new DataParameterCollection();

                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pIsActive, obj.IsActive, System.Data.DbType.Boolean));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pPriority, obj.Priority, System.Data.DbType.Int32));

                // Outbound RouteByString is limited to 1000 characters.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pRouteByString, obj.RouteByString, System.Data.DbType.String, 1000));

                // ServerType goes through as an Int32 with no mapping in this class, so its
                // meaning is defined by the procedure and its callers.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pServerType, obj.ServerType, System.Data.DbType.Int32));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pFaxServerIP, obj.ServerIP, System.Data.DbType.String, 25));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pAgentID, obj.AgentID, System.Data.DbType.Int32));
                // PortAssignMethod is a string of up to 15 characters, sent next to PortID; this
                // class does not check whether the two agree.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pPortAssignMethod, obj.PortAssignMethod, System.Data.DbType.String, 15));

                // PortID is always sent, whatever PortAssignMethod holds.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pPortID, obj.PortID, System.Data.DbType.Int32));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pIsRestrict, obj.IsRestrict, System.Data.DbType.Boolean));

                // The validity window uses the same sizes as inbound routes: 15 characters for the
                // day and 5 for each time.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pValidDay, obj.ValidDay, System.Data.DbType.String, 15));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pValidBeginTime, obj.ValidBeginTime, System.Data.DbType.String, 5));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pValidEndTime, obj.ValidEndTime, System.Data.DbType.String, 5));

                // Two username and password pairs are sent as plain string parameters, with
                // usernames sized 100 and passwords 50. The same sizes are used on update and for
                // attempts.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pRmtUsn1, obj.RemoteUsername1, System.Data.DbType.String, 100));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pRmtPwd1, obj.RemotePassword1, System.Data.DbType.String, 50));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pRmtUsn2, obj.RemoteUsername2, System.Data.DbType.String, 100));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pRmtPwd2, obj.RemotePassword2, System.Data.DbType.String, 50));

                // OverridePriorityEnable and OverridePriority are always sent together, so the
                // procedure receives the value whether or not the flag is set.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pOverridePriorityEnable, obj.OverridePriorityEnable, System.Data.DbType.Boolean));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pOverridePriority, obj.OverridePriority, System.Data.DbType.Int32));

                dpCollection.Add(new BRIRONIX.DL.DC.OutputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pResultID, null, System.Data.DbType.Int32));

                BRIRONIX.DL.DC.DbUtil.ExecuteSP(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.SP_Name, dpCollection, this._ConnStr);

                _ResultID = Convert.ToInt32(dpCollection[BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_cr.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Outbound failures are logged under Route_Outbound, with the same Debug, Warning
                // and Error split by operation as inbound.
                BRIRONIX.Log.LoggerManager.LogError(this._ConnStr, ex, BRIRONIX.Log.ErrorGroup.Route_Outbound, BRIRONIX.Log.ErrorLevel.Debug);

                throw ex;
            }
            finally
            {
                // As with inbound create, no route ID is recorded for a new outbound route, only
                // the positive result.
                if (_ResultID > 0)
                    BRIRONIX.Log.LoggerManager.LogActionTrail(this._ConnStr, _ResultID, this._UserID, String.Empty, String.Empty, this._IPAddr);
            }
        }

        /// <summary>
        /// Rewrites an existing outbound route identified by obj.OBRouteID, with the same fields as
        /// create plus two route type and expression parameters.
        /// </summary>
        public void UpdateOutbound(BRIRONIX.Entity.Fax.OBRoute obj)
        {
            try
            {
                BRIRONIX.DL.DC.DataParameterCollection dpCollection = new DataParameterCollection();

                // OBRouteID selects the row to update and is also written to the trail.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pOBRouteID, obj.OBRouteID, System.Data.DbType.Int32));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pIsActive, obj.IsActive, System.Data.DbType.Boolean));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pPriority, obj.Priority, System.Data.DbType.Int32));

                // pRouteTypeID1 and pRouteExpr1 are always sent as String.Empty and are not taken
                // from the entity. Whatever the procedure does with them is driven by empty
                // strings.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pRouteTypeID1, String.Empty, System.Data.DbType.String, 50));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pRouteExpr1, String.Empty, System.Data.DbType.String, 255));

                // RouteByString carries the route data that this method actually takes from the
                // entity, sized 1000 as on create.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pRouteByString, obj.RouteByString, System.Data.DbType.String, 1000));

                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pServerType, obj.ServerType, System.Data.DbType.Int32));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pFaxServerIP, obj.ServerIP, System.Data.DbType.String, 25));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pAgentID, obj.AgentID, System.Data.DbType.Int32));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pPortAssignMethod, obj.PortAssignMethod, System.Data.DbType.String, 15));

                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pPortID, obj.PortID, System.Data.DbType.Int32));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pIsRestrict, obj.IsRestrict, System.Data.DbType.Boolean));

                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pValidDay, obj.ValidDay, System.Data.DbType.String, 15));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pValidBeginTime, obj.ValidBeginTime, System.Data.DbType.String, 5));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pValidEndTime, obj.ValidEndTime, System.Data.DbType.String, 5));

                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pRmtUsn1, obj.RemoteUsername1, System.Data.DbType.String, 100));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pRmtPwd1, obj.RemotePassword1, System.Data.DbType.String, 50));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pRmtUsn2, obj.RemoteUsername2, System.Data.DbType.String, 100));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pRmtPwd2, obj.RemotePassword2, System.Data.DbType.String, 50));

                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pOverridePriorityEnable, obj.OverridePriorityEnable, System.Data.DbType.Boolean));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pOverridePriority, obj.OverridePriority, System.Data.DbType.Int32));

                dpCollection.Add(new BRIRONIX.DL.DC.OutputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pResultID, null, System.Data.DbType.Int32));

                BRIRONIX.DL.DC.DbUtil.ExecuteSP(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.SP_Name, dpCollection, this._ConnStr);

                _ResultID = Convert.ToInt32(dpCollection[BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_upd.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Update failures are logged at Warning level under Route_Outbound.
                BRIRONIX.Log.LoggerManager.LogError(this._ConnStr, ex, BRIRONIX.Log.ErrorGroup.Route_Outbound, BRIRONIX.Log.ErrorLevel.Warning);

                throw ex;
            }
            finally
            {
                // The trail records obj.OBRouteID as text for a positive result.
                if (_ResultID > 0)
                    BRIRONIX.Log.LoggerManager.LogActionTrail(this._ConnStr, _ResultID, this._UserID, String.Empty, obj.OBRouteID.ToString(), this._IPAddr);
            }
        }

        /// <summary>
        /// Removes an outbound route by ID alone. This class does not remove the route's attempts
        /// first, so any link between them is left to the procedure.
        /// </summary>
        public void DeleteOutbound(Int32 routeID)
        {
            try
            {
                BRIRONIX.DL.DC.DataParameterCollection dpCollection = new DataParameterCollection();

                // routeID is passed as Int32 without checks here.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_rmv.pOBRouteID, routeID, System.Data.DbType.Int32));

                dpCollection.Add(new BRIRONIX.DL.DC.OutputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_rmv.pResultID, null, System.Data.DbType.Int32));

                BRIRONIX.DL.DC.DbUtil.ExecuteSP(BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_rmv.SP_Name, dpCollection, this._ConnStr);

                _ResultID = Convert.ToInt32(dpCollection[BRIRONIX.DL.Lib.SP.SP_fxsp_Route_OB_rmv.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Logged at Error level under Route_Outbound, matching inbound removal.
                BRIRONIX.Log.LoggerManager.LogError(this._ConnStr, ex, BRIRONIX.Log.ErrorGroup.Route_Outbound, BRIRONIX.Log.ErrorLevel.Error);

                throw ex;
            }
            finally
            {
                // The removed route's ID is recorded as text in the trail.
                if (_ResultID > 0)
                    BRIRONIX.Log.LoggerManager.LogActionTrail(this._ConnStr, _ResultID, this._UserID, String.Empty, routeID.ToString(), this._IPAddr);
            }
        }


        /// <summary>
        /// Adds an attempt under an outbound route. It carries the server, agent, port and two
        /// credential pairs, but no priority or validity window.
        /// </summary>
        public void CreateOutboundAttempt(BRIRONIX.Entity.Fax.OBRouteAttempt obj)
        {
            try
            {
                BRIRONIX.DL.DC.DataParameterCollection dpCollection = new DataParameterCollection();

                // OBRouteID ties the attempt to its parent route; the attempt's own ID is not sent
                // on create.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_cr.pOBRouteID, obj.OBRouteID, System.Data.DbType.Int32));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_cr.pIsActive, obj.IsActive, System.Data.DbType.Boolean));
                // Server type, server IP, agent and port assignment use the same types and sizes
                // as on the outbound route.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_cr.pServerType, obj.ServerType, System.Data.DbType.Int32));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_cr.pFaxServerIP, obj.ServerIP, System.Data.DbType.String, 25));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_cr.pAgentID, obj.AgentID, System.Data.DbType.Int32));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_cr.pPortAssignMethod, obj.PortAssignMethod, System.Data.DbType.String, 15));

                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_cr.pPortID, obj.PortID, System.Data.DbType.Int32));

                // The credential pairs use the same sizes as on the route, so a value that fits
                // there also fits here.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_cr.pRmtUsn1, obj.RemoteUsername1, System.Data.DbType.String, 100));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_cr.pRmtPwd1, obj.RemotePassword1, System.Data.DbType.String, 50));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_cr.pRmtUsn2, obj.RemoteUsername2, System.Data.DbType.String, 100));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_cr.pRmtPwd2, obj.RemotePassword2, System.Data.DbType.String, 50));

                // The result ID comes back through the output parameter, as with the route
                // methods.
                dpCollection.Add(new BRIRONIX.DL.DC.OutputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_cr.pResultID, null, System.Data.DbType.Int32));

                BRIRONIX.DL.DC.DbUtil.ExecuteSP(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_cr.SP_Name, dpCollection, this._ConnStr);

                _ResultID = Convert.ToInt32(dpCollection[BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_cr.pResultID].Value);

            }
            catch (Exception ex)
            {
                // Attempt failures are logged under Route_OB_Attempt. Create uses Debug, update
                // and swap use Warning, and removal uses Error.
                BRIRONIX.Log.LoggerManager.LogError(this._ConnStr, ex, BRIRONIX.Log.ErrorGroup.Route_OB_Attempt, BRIRONIX.Log.ErrorLevel.Debug);

                throw ex;
            }
            finally
            {
                // For a new attempt the trail records no ID text, the same pattern as the other
                // create methods.
                if (_ResultID > 0)
                    BRIRONIX.Log.LoggerManager.LogActionTrail(this._ConnStr, _ResultID, this._UserID, String.Empty, String.Empty, this._IPAddr);
            }
        }

        /// <summary>
        /// Removes one attempt by its ID; the parent route ID is not needed.
        /// </summary>
        public void DeleteOutboundAttempt(Int32 attemptID)
        {
            try
            {
                BRIRONIX.DL.DC.DataParameterCollection dpCollection = new DataParameterCollection();

                // attemptID is the only input besides the output parameter.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_rmv.pAttemptID, attemptID, System.Data.DbType.Int32));

                dpCollection.Add(new BRIRONIX.DL.DC.OutputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_rmv.pResultID, null, System.Data.DbType.Int32));

                BRIRONIX.DL.DC.DbUtil.ExecuteSP(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_rmv.SP_Name, dpCollection, this._ConnStr);

                _ResultID = Convert.ToInt32(dpCollection[BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_rmv.pResultID].Value);

            }
            catch (Exception ex)
            {
                // Removal failures are logged at Error level under Route_OB_Attempt.
                BRIRONIX.Log.LoggerManager.LogError(this._ConnStr, ex, BRIRONIX.Log.ErrorGroup.Route_OB_Attempt, BRIRONIX.Log.ErrorLevel.Error);

                throw ex;
            }
            finally
            {
                // The removed attempt's ID is written as text to the trail when the result is
                // positive.
                if (_ResultID > 0)
                    BRIRONIX.Log.LoggerManager.LogActionTrail(this._ConnStr, _ResultID, this._UserID, String.Empty, attemptID.ToString(), this._IPAddr);
            }
        }

        /// <summary>
        /// Rewrites an attempt identified by obj.AttemptID. OBRouteID is not sent, so an update
        /// cannot move an attempt to another route.
        /// </summary>
        public void UpdateOutboundAttempt(BRIRONIX.Entity.Fax.OBRouteAttempt obj)
        {
            try
            {
                BRIRONIX.DL.DC.DataParameterCollection dpCollection = new DataParameterCollection();

                // AttemptID selects the row and is recorded in the trail.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_upd.pAttemptID, obj.AttemptID, System.Data.DbType.Int32));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_upd.pIsActive, obj.IsActive, System.Data.DbType.Boolean));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_upd.pServerType, obj.ServerType, System.Data.DbType.Int32));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_upd.pFaxServerIP, obj.ServerIP, System.Data.DbType.String, 25));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_upd.pAgentID, obj.AgentID, System.Data.DbType.Int32));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_upd.pPortAssignMethod, obj.PortAssignMethod, System.Data.DbType.String, 15));

                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_upd.pPortID, obj.PortID, System.Data.DbType.Int32));

                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_upd.pRmtUsn1, obj.RemoteUsername1, System.Data.DbType.String, 100));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_upd.pRmtPwd1, obj.RemotePassword1, System.Data.DbType.String, 50));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_upd.pRmtUsn2, obj.RemoteUsername2, System.Data.DbType.String, 100));
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_upd.pRmtPwd2, obj.RemotePassword2, System.Data.DbType.String, 50));

                dpCollection.Add(new BRIRONIX.DL.DC.OutputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_upd.pResultID, null, System.Data.DbType.Int32));

                BRIRONIX.DL.DC.DbUtil.ExecuteSP(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_upd.SP_Name, dpCollection, this._ConnStr);

                // The result is read the same way as on create and decides whether a trail entry
                // is written.
                _ResultID = Convert.ToInt32(dpCollection[BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_upd.pResultID].Value);

            }
            catch (Exception ex)
            {
                // Update failures are logged at Warning level.
                BRIRONIX.Log.LoggerManager.LogError(this._ConnStr, ex, BRIRONIX.Log.ErrorGroup.Route_OB_Attempt, BRIRONIX.Log.ErrorLevel.Warning);

                throw ex;
            }
            finally
            {
                // obj.AttemptID is recorded as text when the result is positive.
                if (_ResultID > 0)
                    BRIRONIX.Log.LoggerManager.LogActionTrail(this._ConnStr, _ResultID, this._UserID, String.Empty, obj.AttemptID.ToString(), this._IPAddr);
            }
        }

        /// <summary>
        /// Moves an attempt within its route's order, with both inputs passed straight to the
        /// procedure.
        /// </summary>
        public void SwapOutboundAttempt(Int32 attemptID, Int32 moveCmd)
        {
            try
            {
                BRIRONIX.DL.DC.DataParameterCollection dpCollection = new DataParameterCollection();

                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_swap.pAttemptID, attemptID, System.Data.DbType.Int32));
                // moveCmd is sent as Int32 without checks here, so the procedure alone decides
                // which values mean which move.
                dpCollection.Add(new BRIRONIX.DL.DC.InputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_swap.pMoveCmd, moveCmd, System.Data.DbType.Int32));

                dpCollection.Add(new BRIRONIX.DL.DC.OutputDataParameter(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_swap.pResultID, null, System.Data.DbType.Int32));

                BRIRONIX.DL.DC.DbUtil.ExecuteSP(BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_swap.SP_Name, dpCollection, this._ConnStr);

                // A positive result is what leads to a trail entry; this method returns nothing to
                // the caller.
                _ResultID = Convert.ToInt32(dpCollection[BRIRONIX.DL.Lib.SP.SP_fxsp_OBRR_Attempt_swap.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Swap failures are logged at Warning level under Route_OB_Attempt, the same as
                // attempt updates.
                BRIRONIX.Log.LoggerManager.LogError(this._ConnStr, ex, BRIRONIX.Log.ErrorGroup.Route_OB_Attempt, BRIRONIX.Log.ErrorLevel.Warning);

                throw ex;
            }
            finally
            {
                // The moved attempt's ID is recorded as text, in the same way as an attempt update
                // or removal.
                if (_ResultID > 0)
                    BRIRONIX.Log.LoggerManager.LogActionTrail(this._ConnStr, _ResultID, this._UserID, String.Empty, attemptID.ToString(), this._IPAddr);
            }
        }
    }
}
