/*
 * Holds a Stapler form and its event list of jobs, so both can be passed around as a single value.
 */
using Mirilix.Converters;
using Mirilix.Stapler.UI;
namespace Mirilix.Stapler.Data
{
    internal struct StaplerDaemonStruct
    {
        public Mirilix.Stapler.UI.StaplerForm stapler;
        public EventList<IJob> jobs;
        public StaplerDaemonStruct(Mirilix.Stapler.UI.StaplerForm pStapler, EventList<IJob> pJobs)
        {
            stapler = pStapler;
            jobs = pJobs;
        }
    }
}
