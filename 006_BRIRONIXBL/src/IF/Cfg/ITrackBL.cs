/*
 * Create, update and delete for tracking configurations, dictionaries and dictionary values.
 * Configuration identifiers are long, while dictionary and dictionary-value identifiers are int.
 */
using BRIRONIX.Entity.Cfg;

namespace BRIRONIX.BL.IF.Cfg
{
    public interface ITrackBL
    {
        long CreateConfig(TrackCfg obj);
        void UpdateConfig(TrackCfg obj);
        void DeleteConfig(long cfgID);

        int CreateDict(TrackDict obj);
        void UpdateDict(TrackDict obj);
        void DeleteDict(int dictID);

        int CreateDictValue(TrackDictValue obj);
        void UpdateDictValue(TrackDictValue obj);
        void DeleteDictValue(int dictValueID);
    }
}
