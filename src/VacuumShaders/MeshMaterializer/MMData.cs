namespace VacuumShaders.MeshMaterializer
{
    /// <summary>
    /// Base of every MMData_* settings class passed to MMGenerator. Each job copies the entries it
    /// knows and ignores the rest.
    /// </summary>
    public class MMData
    {
        public bool isEnabled;
    }
}
