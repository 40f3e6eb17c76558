/// <summary>
/// The "extra" object of a mail push (status "7"); the client reads none of its fields.
/// </summary>
public class Extra
{
}
