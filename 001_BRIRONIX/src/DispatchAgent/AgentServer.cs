/*
 * Declares ExecuteJobs, a delegate type for job-running callbacks that take no arguments and
 * return nothing.
 */
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Configuration;
using System.ServiceProcess;
using System.Timers;
using System.Resources;
using BRIRONIX.Entity.Job;
using BRIRONIX.Entity.Msg;


namespace DispatchAgent
{
    /// <summary>
    /// Any parameterless void method, or several combined, can be bound to this delegate.
    /// </summary>
    public delegate void ExecuteJobs();
}
