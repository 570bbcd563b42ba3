namespace NorreRex.Objects
{
    /// <summary>
    /// Holds collections of Biome entities.
    /// </summary>
    [System.Serializable]
    public abstract class AbstractManagedList : System.Collections.ArrayList
    {
    }
}
