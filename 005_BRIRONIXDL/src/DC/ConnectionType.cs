/*
 * Names four connection kinds as enum values: SQLSERVER, ORACLE, ACCESS and TEXT.
 */
namespace BRIRONIX.DL.DC
{
    public enum ConnectionType
    {
        SQLSERVER,
        ORACLE,
        ACCESS,
        TEXT
    }
}
