/*
 * Keeps a fixed SQL query that returns the render rows for one job, with @xParam as its only
 * placeholder.
 */
namespace BRIRONIX.DL.Lib.Query {
  public static class Sql_Render {
    /// <summary>
    /// WITH(NOLOCK) reads without shared locks, so rows still being written may appear. Only rows
    /// whose xRenderStatus equals 1 are returned.
    /// </summary>
    public static string Sql_Get_FailedRender_ByJob {
      get {
        return @"SELECT xRenderingID, xRenderJobID, xCrDate, xSourceID, xSourceTypeID, xOpFileName, xOpFileExt, 
                      xOpSizeBytes, xPageCount, xFullPath, xStorageID, xRenderStatus, xErrorInfo
                FROM fxtb_WF_Render WITH(NOLOCK)
                WHERE (xRenderJobID = @xParam) AND (xRenderStatus = 1);";
      }
    }
  }
}
