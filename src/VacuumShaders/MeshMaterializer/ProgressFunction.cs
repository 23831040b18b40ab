namespace VacuumShaders.MeshMaterializer
{
    /// <summary>
    /// Progress sink of MMGenerator.callback: a message and the fraction done (0 to 1).
    /// </summary>
    public delegate void ProgressFunction(string _info, float _progress);
}
