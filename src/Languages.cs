/// <summary>
/// The values are the IDLANGUAGE ids of the database; none means the device language is taken.
/// </summary>
public enum Languages
{
    none = 0,
    English = 1,
    Español = 2
}
