/// <summary>
/// The base of the program's data objects.
/// </summary>
public class BaseVO
{
}
