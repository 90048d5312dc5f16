/// <summary>
/// Carries a single HeroTestInfo value as its only field.
/// </summary>
public class BattleFinishFailInfo
{
    public HeroTestInfo heroBasicInfo;
}
