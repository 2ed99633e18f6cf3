/*
 * Reads delegation data: the delegators that a delegatee acts for, delegatees by delegator and
 * profile, profiles, users not yet assigned (with a search variant), the delegation action trail,
 * and the delegator behind a message or a user name.
 */
using BRIRONIX.Entity.Dir;
using System.Collections.Generic;
using System.Data;

namespace BRIRONIX.BL.IF.Data
{
    public interface IDelgRetrieval
    {
        List<DelgAssign> GetDelegatorList(long delegatee);

        DataTable GetDelegateeDt(long delegator, int profileID);
        
        DelgProfile GetProfileByID(int profileID);
        DataTable GetProfileDtByUser(long userID);
        DataTable GetUnassignedDelegatee(long domainID, long userID);
        DataTable SearchUnassignedDelegatee(long domainID, long userID, string search);
        DataTable GetDelgActionTrail(long sourceID);

        string GetDelegatorByMsg(long delegatee, long msgID);
        /// <summary>
        /// Returns a long identifier, whereas GetDelegatorByMsg returns a string.
        /// </summary>
        long GetDelegatorByUserName(string userName, long delegatee);
    }
}
