/*
 * Provides one SQL statement that reads the external authentication and sync settings stored for a
 * domain, with @xParam bound to the domain ID. It returns the rows whose domain ID equals @xParam,
 * and none when no profile exists.
 */
namespace BRIRONIX.DL.Lib.Query
{
    public static class Sql_Ext_Profile
    {
        // --------------------------------------------------------------------------------------
        #region Security Profiles

        #region 'Get' queries

        /// <summary>
        /// Course Location: ExtAuthA.dfm.cs
        /// <para>Gets a specific profile by given domain id(xParam).</para>
        /// </summary>
        public static string Sql_Get_ExtProfile_ByID
        {
            get
            {
                // The stored xExtAuthPwd passes through dbo.fxfn_Decrypt and comes back under its
                // own column name, so callers read it like any other field. Every other column is
                // returned as stored. All columns come from the one profile table, aliased dep.
                return @"SELECT dep.xDomainID 
                    ,dep.xIsExtAuthOn 
                    ,dep.xExtAuthServer
                    ,dep.xExtAuthDomain
                    ,dep.xExtAuthUserName
                    ,dbo.fxfn_Decrypt(dep.xExtAuthPwd) AS xExtAuthPwd
                    ,dep.xExtAuthType
                    ,dep.xExtAuthProvider
                    ,dep.xExtAuthOrgUnit
                    ,dep.xExtAuthSecGroup 
                    ,dep.xExtAuthFilter 
                    ,dep.xSyncMode
                    ,dep.xSyncType
                    ,dep.xIsAutoSyncActive 
                    ,dep.xIsIncludeSubDomain 
                    ,dep.xDefaultUserPwd
                    ,dep.xDefaultPreferAddrTypeID
                    ,dep.xIntervalType 
                    ,dep.xIntervalValue 
                    ,dep.xAutoSyncLastDate 
                    ,dep.xAutoSyncNextDate 
                    ,dep.xCustomAttr
                    ,dep.xPriority
                    ,dep.xPrefixAppend
                    ,dep.xMaxLength
                    ,dep.xDelUserHandle
                    ,dep.xDelDomainHandle
                    ,dep.xExistUserIBRHandle
                    ,dep.xNewUserIBRHandle
                    ,dep.xUserNameFormat
						,dep.xExchangeServer
						,dep.xExchangeVersion
						,dep.xFbaEnable
                FROM dbo.fxtb_Domains_ExtAuth_Profiles dep WITH (NOLOCK) 
                WHERE dep.xDomainID = @xParam;";

            }
        }

        #endregion

        #endregion
        // --------------------------------------------------------------------------------------
    }
}
