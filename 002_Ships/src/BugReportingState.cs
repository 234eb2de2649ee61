/// <summary>
/// Stages of bug reporting, from idle through creating, showing and submitting a form.
/// </summary>
public enum BugReportingState
{
    Idle,
    CreatingBugReport,
    ShowingForm,
    SubmittingForm
}
