namespace DorvaRo
{
    /// <summary>
    /// Called when the object of a model has been loaded.
    /// </summary>
    public delegate void LoadFinishHandle();
}
