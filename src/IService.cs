/// <summary>
/// Marks the platform services (download, firmware, game, history, local) that the Services
/// facades hand on to.
/// </summary>
public interface IService
{
}
