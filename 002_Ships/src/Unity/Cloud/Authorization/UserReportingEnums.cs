/*
 * Enums for user reporting, licensing, metrics and screenshots, spread over several namespaces,
 * with the first two in the global namespace.
 */
using System;

[Serializable]
public enum UserReportingPlatformType
{
    Default,
    Async
}

public enum UserReportingState
{
    Idle,
    CreatingUserReport,
    ShowingForm,
    SubmittingForm
}

namespace Unity.Cloud.Authorization
{
    public enum LicenseLevel
    {
        /// <summary>
        /// Levels step by ten, leaving gaps between them; None is 0, so an unset value reads as no
        /// license.
        /// </summary>
        None = 0,
        Personal = 10,
        Plus = 20,
        Pro = 30
    }
}

namespace Unity.Cloud.UserReporting
{
    public enum UserReportAppearanceHint
    {
        Normal,
        Landscape,
        Portrait,
        Large
    }

    public enum UserReportEventLevel
    {
        Info,
        Success,
        Warning,
        Error
    }
}

namespace Unity.Cloud.UserReporting.Client
{
    public enum MetricsGatheringMode
    {
        Automatic,
        Manual,
        Disabled
    }
}

namespace Unity.Screenshots
{
    public enum ScreenshotType
    {
        Raw,
        Png
    }
}
