/// <summary>
/// A hero's basic record, as a battle result carries it.
/// </summary>
public class HeroTestInfo
{
}
