/*
 * Holds fax-agent and channel SQL as read-only static properties, each returning a fixed string in
 * which callers bind @xParam, and @xParam1 or @xParam2 where present. The queries read agents,
 * their channels and channel groups, port licence rows, dialing rules, and the preset agent for a
 * transaction's next attempt. Several queries pass the channel licence column through
 * dbo.fxfn_Decrypt, and the licensed and unlicensed channel lists are split on that result.
 */
namespace BRIRONIX.DL.Lib.Query
{
    public static class Sql_Fax_Agent
    {
        /// <summary>
        /// Builds one label per agent from server name and ID, so name "SRV" with ID 7 becomes "SRV
        /// (7)". GROUP BY collapses duplicate name/ID pairs to one row, and there is no ORDER BY.
        /// </summary>
        public static string Sql_Get_FaxAgentList
        {
            get
            {
                return @"SELECT xServerName + ' (' + CONVERT(nvarchar(10),xAgentID) + ')' xServerName,xAgentID FROM dbo.fxtb_Agents WITH (NOLOCK) GROUP BY  xServerName,xAgentID ;";
            }
        }

        public static string Sql_Get_FaxAgent_ByID
        {
            get
            {
                return @"select xServerName
														,xServerIP
														,xServerLabel
														,xFaxDriverType
														,xServicePath
														,xConfigurationPath
														,xCountryCode
														,xAreaCode
														,xisFaxPoolingOn
														,xIsActive
														,xNumPorts
														,xUtilization
                                                        ,xEFDR 
													FROM fxtb_Agents 
													WHERE xAgentID = @xParam;";
            }
        }

        /// <summary>
        /// Prefixes and suffixes come from the agent's channel row with port number 0, so an agent
        /// without a port-0 channel returns no rows.
        /// </summary>
        public static string Sql_Get_DialingRule_ByAgent
        {
            get
            {
                return @"select xIntlDialPrefix, xDomsDialPrefix, xCustomDialPrefix, xRawDialPrefix, 
													xIntlDialSuffix, xDomsDialSuffix, xCustomDialSuffix, xRawDialSuffix from fxtb_Agents_Channels where 
													xPortNo = 0 and xAgentID = @xParam;";
            }
        }

        public static string Sql_Get_DialingRule
        {
            get
            {
                return @"SELECT xCountryCode, xAreaCode, xIntlDialPrefix, xDomsDialPrefix, xCustomDialPrefix, xRawDialPrefix, 
                                    xIntlDialSuffix, xDomsDialSuffix, xCustomDialSuffix, xRawDialSuffix 
                                    FROM dbo.fxfn_Dialing_Rules_get(@xParam, @xParam1, @xParam2);";
            }
        }

        /// <summary>
        /// Lists only 'LIC.PORT' licence rows, oldest first. The last-update column falls back to
        /// the creation date when it is NULL. The LEFT JOIN keeps licences whose source ID matches
        /// no agent and shows an empty server name for them.
        /// </summary>
        public static string Sql_Get_FaxAgentList_Status
        {
            get
            {
                return @"SELECT l.xCrDate 
              ,CASE WHEN l.xLastUpdateDate IS NULL THEN l.xCrDate ELSE l.xLastUpdateDate END xLastUpdateDate 
              ,l.xLicType 
              ,l.xLicSourceID 
              ,ISNULL(a.xServerName,'') xServerName 
              ,xLicCode 
              ,xLicStatus 
              ,xLicEvalInfo 
              ,ISNULL(xLicModuleInfo,'') xLicModuleInfo 
              FROM dbo.fxtb_System_Lic l WITH (NOLOCK) 
              LEFT JOIN dbo.fxtb_Agents a WITH (NOLOCK) ON (l.xLicSourceID = a.xAgentID) 
              WHERE l.xLicType = 'LIC.PORT' 
              ORDER BY l.xCrDate ASC;";
            }
        }

        /// <summary>
        /// Adds two agent-level columns to one channel's settings: xPortTotalCount, the number of
        /// channel rows for the channel's agent from the grouped subquery, and the agent's server
        /// IP. Both joins are LEFT JOINs, so the channel row is still returned when the agent is
        /// missing, with those columns NULL.
        /// </summary>
        public static string Sql_Get_Channel_ByID
        {
            get
            {
                return @"SELECT c.xModuleNo, xPortNo
														,c.xDialTimeOut
														,c.xHeaderStyle
														,c.xAnswerRings
														,c.xToneDetectDigits
														,c.xLocalCSID 
														,a.xPortTotalCount 
														,at.xServerIP 
														,c.xToneWaitTimeOut
														,c.xGreetingType
														,c.xGreetingWavFile
														,c.xHeaderCustomStr 
												FROM dbo.fxtb_Agents_Channels c WITH (NOLOCK) 
												LEFT JOIN (SELECT xAgentID,COUNT(xChannelID) AS xPortTotalCount 
												FROM dbo.fxtb_Agents_Channels GROUP BY xAgentID) a ON (c.xAgentID = a.xAgentID)
												LEFT JOIN dbo.fxtb_Agents at WITH (NOLOCK) ON (c.xAgentID = at.xAgentID) 
												WHERE c.xChannelID = @xParam;";
            }
        }

        /// <summary>
        /// Lists all channels of the agent in port order. xEnabled is the licence column passed
        /// through dbo.fxfn_Decrypt and converted to bit.
        /// </summary>
        public static string Sql_Get_ChannelList_ByAgent
        {
            get
            {
                return @"SELECT xAgentID 
														,xChannelID 
														,xModuleNo 
														,xPortNo 
														,CONVERT(bit,dbo.fxfn_Decrypt(xChannelLic)) xEnabled
														,xSendEnabled 
														,xReceiveEnabled 
														,xPortStatus 
														,xToneDetectEnabled 
														,xConnectSpeed
														,xConnectTime
														,xRemoteCSID
														,xCurrentPage 
														FROM dbo.fxtb_Agents_Channels WITH (NOLOCK) 
														WHERE xAgentID = @xParam 
														ORDER BY xPortNo;";
            }
        }

        /// <summary>
        /// Keeps only channels whose decoded licence equals 1; the unlicensed query keeps those
        /// equal to 0. A row whose value is neither appears in neither list.
        /// </summary>
        public static string Sql_Get_LicChannelList_ByAgent
        {
            get
            {
                return @"SELECT xPortNo, xChannelID, xModuleNo 
									FROM dbo.fxtb_Agents_Channels WITH (NOLOCK) 
									WHERE xAgentID = @xParam AND dbo.fxfn_Decrypt(xChannelLic) = 1 
									ORDER BY xPortNo;";
            }
        }

        public static string Sql_Get_UnlicChannelList_ByAgent
        {
            get
            {
                return @"SELECT xPortNo , xChannelID 
									FROM dbo.fxtb_Agents_Channels WITH (NOLOCK) 
									WHERE xAgentID = @xParam AND dbo.fxfn_Decrypt(xChannelLic) = 0 
									ORDER BY xPortNo;";
            }
        }

        /// <summary>
        /// A channel counts as unassigned when its group ID is NULL, empty or -1, and it must also
        /// pass the same licensed check.
        /// </summary>
        public static string Sql_Get_Unassigned_LicChannelList_ByAgent
        {
            get
            {
                return @"SELECT xPortNo , xChannelID 
									FROM dbo.fxtb_Agents_Channels WITH (NOLOCK) 
									WHERE xAgentID = @xParam 
									AND (xChannelGrpID IS NULL OR xChannelGrpID = '' OR xChannelGrpID = -1) 
									AND dbo.fxfn_Decrypt(xChannelLic) = 1 
									ORDER BY xPortNo;";
            }
        }

        /// <summary>
        /// Filters by group ID instead of agent and has no ORDER BY, so the row order is not fixed.
        /// </summary>
        public static string Sql_Get_Assigned_LicChannelList_ByGroup
        {
            get
            {
                return @"SELECT xPortNo, xChannelID 
									FROM dbo.fxtb_Agents_Channels WITH (NOLOCK) 
									WHERE xChannelGrpID = @xParam AND dbo.fxfn_Decrypt(xChannelLic) = 1;";
            }
        }

        public static string Sql_Get_ChannelGrp_LoadBalance
        {
            get
            {
                return @"SELECT * FROM dbo.fxfn_ChannelGrp_LoadBalc_get(@xParam);";
            }
        }

        public static string Sql_Get_Channel_LoadBalance
        {
            get
            {
                return @"SELECT * FROM dbo.fxfn_Channel_LoadBalc_get(@xParam);";
            }
        }

        /// <summary>
        /// Channel counts come from a subquery grouped by group ID. A group with no channels gets a
        /// NULL xTotalCount from the LEFT JOIN, not 0.
        /// </summary>
        public static string Sql_Get_ChannelGrpList_ByAgent
        {
            get
            {
                return @"SELECT g.xChannelGrpName 
																,g.xChannelGrpID
                              ,g.xAgentID
                              ,g.xChannelGrpDesc 
                              ,c.xTotalCount
                  FROM dbo.fxtb_Agents_Channels_Groups g WITH (NOLOCK) 
                  LEFT JOIN (SELECT xChannelGrpID,COUNT(xChannelID) xTotalCount 
															FROM dbo.fxtb_Agents_Channels GROUP BY xChannelGrpID) c 
									ON (c.xChannelGrpID = g.xChannelGrpID)
                  WHERE g.xAgentID = @xParam;";
            }
        }

        /// <summary>
        /// Picks the preset agent for a transaction's next attempt. The inner query keeps presets
        /// for the transaction's message whose sequence is at most the transmit count plus one. The
        /// outer query counts transmits per preset, and TOP 1 with ORDER BY xSeq DESC keeps the
        /// highest sequence. Example: 2 transmits and presets 1 to 4 give preset 3 with
        /// xCurrAttemptCount 2. With no transmit rows nothing returns; with no matching preset the
        /// ISNULL defaults apply.
        /// </summary>
        public static string Sql_Get_PresetAgent_ByXsact
        {
            get
            {
                // xModuleNo comes from the preset agent's channel whose port number equals the
                // preset value, or '' if there is none.
                return @"SELECT TOP 1 COUNT(t2.xMsgTransmitID) xCurrAttemptCount 
															,ISNULL(c.xSeq,0) xSeq
															,ISNULL(c.xPresetAgentID,-1) xPresetAgentID
															,ISNULL(c.xPresetType,0) xPresetType
															,ISNULL(c.xPresetValue,-1) xPresetValue
															,ISNULL(c.xServerIP,'') xServerIP
															,ISNULL(c.xModuleNo,'') xModuleNo
									FROM dbo.fxtb_Messages_Transmits_2 t2 WITH (NOLOCK) 
															LEFT JOIN (
									SELECT t.xMsgTransactID 
									,fa.xSeq 
									,ISNULL(fa.xAgentID,-1) xPresetAgentID 
									,ISNULL(fa.xType,0) xPresetType 
									,ISNULL(fa.xValue,-1) xPresetValue 
									,ISNULL((SELECT a.xServerIP FROM dbo.fxtb_Agents a WITH (NOLOCK) WHERE a.xAgentID = fa.xAgentID),'') xServerIP 
									,ISNULL((SELECT c.xModuleNo FROM dbo.fxtb_Agents_Channels c WITH (NOLOCK) WHERE c.xAgentID = fa.xAgentID AND c.xPortNo = fa.xValue),'') xModuleNo 
									FROM dbo.fxtb_Messages_Transacts t WITH (NOLOCK) 
									LEFT JOIN dbo.fxtb_Messages_Preset_FaxAgents fa WITH (NOLOCK) ON (t.xMessageID = fa.xMessageID) 
									WHERE t.xMsgTransactID = @xParam  
															AND fa.xSeq <= (SELECT COUNT(t2.xMsgTransmitID) + 1 xCurrAttemptCount FROM dbo.fxtb_Messages_Transmits_2 t2 WITH (NOLOCK) WHERE t2.xMsgTransactID = @xParam)  
									) c ON (t2.xMsgTransactID = c.xMsgTransactID) 
									WHERE t2.xMsgTransactID = @xParam  
									GROUP BY c.xSeq,c.xPresetAgentID,c.xPresetType,c.xPresetValue,c.xServerIP,c.xModuleNo 
									ORDER BY c.xSeq DESC;";
            }
        }

        /// <summary>
        /// One source ID can have several port licence rows, so this can return more than one code.
        /// </summary>
        public static string Sql_Get_LicCode_ByAgent
        {
            get
            {
                return @"SELECT xLicCode 
									FROM dbo.fxtb_System_Lic WITH (NOLOCK) 
									WHERE xLicType = 'LIC.PORT' AND xLicSourceID = @xParam;";
            }
        }

        public static string Sql_Get_ChannelConfig
        {
            get
            {
                return @"select CONVERT(bit,dbo.fxfn_Decrypt(xChannelLic)) xEnabled, xSendEnabled, 
									xReceiveEnabled, xDialTimeout, xHeaderStyle, xAnswerRings,
									xToneDetectDigits, xToneDetectEnabled, xLocalCSID, xToneWaitTimeOut, 
									xGreetingType, xGreetingWAVFile, xHeaderCustomStr 
								from fxtb_Agents_Channels where xAgentID = @xParam and xModuleNo = @xParam1;";
            }
        }
    }
}
