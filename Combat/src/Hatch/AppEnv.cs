/*
 * Plain data classes with auto-properties and no logic, describing the app and the device it runs
 * on. AppEnv keeps everything as flat string properties, while AppEnvironment splits the same kind
 * of data into a Device part and an App part held in public fields. Nothing here validates,
 * converts or fills in values, so callers set every member themselves.
 */
namespace Hatch
{
    /// <summary>
    /// Flat form: every member, including the UTC offset in seconds, is a string, so numeric values
    /// must be formatted by the caller.
    /// </summary>
    public class AppEnv
    {
        public string buildId
        {
            get;
            set;
        }

        public string clientVersion
        {
            get;
            set;
        }

        public string deviceType
        {
            get;
            set;
        }

        public string distChannel
        {
            get;
            set;
        }

        public string installationId
        {
            get;
            set;
        }

        public string locale
        {
            get;
            set;
        }

        public string os
        {
            get;
            set;
        }

        public string osVersion
        {
            get;
            set;
        }

        public string utcOffsetInSeconds
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Device half of AppEnvironment; utcOffset here is an int, whereas AppEnv carries its offset
    /// as a string.
    /// </summary>
    public class Device
    {
        public string deviceType
        {
            get;
            set;
        }

        public string osVersion
        {
            get;
            set;
        }

        public int utcOffset
        {
            get;
            set;
        }

        public string locale
        {
            get;
            set;
        }

        public string os
        {
            get;
            set;
        }

        public string id
        {
            get;
            set;
        }
    }

    public class App
    {
        public string buildId
        {
            get;
            set;
        }

        public string hatchSdkVersion
        {
            get;
            set;
        }

        public string installationId
        {
            get;
            set;
        }

        public string appId
        {
            get;
            set;
        }

        public string definition
        {
            get;
            set;
        }

        public string distributionChannel
        {
            get;
            set;
        }

        public string version
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The two parts are public fields rather than properties, and both stay null until assigned.
    /// </summary>
    public class AppEnvironment
    {
        public Device device;

        public App app;
    }
}
