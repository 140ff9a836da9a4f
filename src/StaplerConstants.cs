/*
 * Holds public string constants. Each value is a plain identifier, except
 * CONVERTER_UTILITY_FILES_TO_CONVERT, which carries a {0} placeholder for string.Format.
 */
namespace Mirilix.Stapler
{
    public class StaplerConstants
    {
        public const string STAPLERFORM_LOADED = "StaplerFormLoaded";
        public const string STAPLERFORM_FORMCLOSED = "StaplerFormClosed";
        public const string CONVERTER_UTILITY_BAD_JOBS = "BadJobs";
        public const string CONVERTER_UTILITY_NO_VALID_JOBS = "NoValidJobsRemaining";
        public const string CONVERTER_UTILITY_FILES_TO_CONVERT = "FilesToConvert_{0}";
        public const string STAPLERFORM_LOAD_EVENTNAME = "StaplerForm.Stapler_Load";
    }
}
