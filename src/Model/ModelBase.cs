namespace JalraLix.Model
{
    /// <summary>
    /// Common base of the models.
    /// </summary>
    public abstract class ModelBase
    {
    }
}
