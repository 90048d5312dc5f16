namespace DorvaRo
{
    /// <summary>
    /// A piece of the stage: a scene decoration, initialised with its StageModel.
    /// </summary>
    public class StageEntity : BaseEntity
    {
    }
}
