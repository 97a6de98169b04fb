/// <summary>
/// Two kinds of notification: a warning or a serious failure.
/// </summary>
public enum NotificationType
{
    Warning,
    SeriousFail
}
