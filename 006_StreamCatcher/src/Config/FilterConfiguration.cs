using JalleTec.Media.Core.Base.Filter;

namespace StreamCatcher.Config
{
    /// <summary>Where the media library finds the program's own filters (Resources\Filters).</summary>
    public class FilterConfiguration
    {
        private static FilterConfiguration mInstance;
        private readonly FilterLocator mFilterLocator;

        private FilterConfiguration()
        {
            // The folder is read once, when the singleton is first built; a later change to
            // FiltersFolder does not reach this locator.
            mFilterLocator = new FilterLocator(SystemConfiguration.GetInstance().FiltersFolder);
        }

        public static FilterConfiguration GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new FilterConfiguration();
            }
            return mInstance;
        }

        public FilterLocator FilterLocator
        {
            get { return mFilterLocator; }
        }
    }
}
