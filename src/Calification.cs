/// <summary>
/// The names are the label keys of the grade advice.
/// </summary>
public enum Calification
{
    CalificationBad,
    CalificationRegular,
    CalificationGood
}
