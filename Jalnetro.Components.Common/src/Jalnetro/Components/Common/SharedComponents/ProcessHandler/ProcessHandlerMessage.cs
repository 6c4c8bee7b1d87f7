namespace Jalnetro.Components.Common.SharedComponents.ProcessHandler
{
    /// <summary>
    /// A message passed between a ProcessHandler client and its server.
    /// </summary>
    public class ProcessHandlerMessage
    {
    }
}
