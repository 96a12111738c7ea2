namespace QuasaDex.Iodd.Core
{
    /// <summary>
    /// Value definition for a device variable.
    /// </summary>
    public interface IVariableValueDefinition : IValueDefinition
    {
        // ReSharper disable once UnusedMemberInSuper.Global
        bool Dynamic { get; }
    }
}
