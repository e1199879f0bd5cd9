namespace Power_EvalXpress.OBDEREN4162
{
    /// <summary>
    /// Settings file the driver is made from (JSON); the driver reads none of its properties yet,
    /// so "{}" is a complete file.
    /// </summary>
    public class ConfigFileSchema
    {
    }

    /// <summary>
    /// State of the driver's bridge connection.
    /// </summary>
    public enum ConnectionStatus
    {
        Disconnected,
        Connected
    }
}
