using System;
using System.Threading.Tasks;

namespace Jalnetro.Components.Common.SharedComponents.ProcessHandler
{
    /// <summary>
    /// Defines the message types used in component communications
    /// </summary>
    public enum MessageTypes
    {
        /// <summary>
        /// Lower-case names are kept on purpose: the pipe strings are case-sensitive, and the name
        /// of a member is its text form. Renaming or recasing a member changes that text, so both
        /// ends of the channel must change together.
        /// </summary>
        request = 0,
        /// <summary>
        /// Explicit values keep the numeric form fixed, so request stays 0 and response stays 1
        /// even if members are reordered.
        /// </summary>
        response = 1
    };

    /// <summary>
    /// Provides case-sensitive, well-defined strings that can be used to
    /// get parameter types, and invoke methods/properties along the named pipe communication channels
    /// </summary>
    public enum ProcessHandlerParameterTypes
    {
        /// <summary>
        /// String type
        /// </summary>
        String = 0,

        /// <summary>
        /// Integer type
        /// </summary>
        Integer = 1,

        /// <summary>
        /// IntegerList type
        /// </summary>
        IntegerList = 2,


        /// <summary>
        /// Boolean type
        /// </summary>
        Boolean = 3
    }

    /// <summary>
    /// Defines the interface for a ProcessHandler client
    /// </summary>
    public interface IProcessHandlerClient : IDisposable
    {
        /// <summary>
        /// Delegate for the UpdateFromServerReceived event
        /// </summary>
        event EventHandler<ProcessHandlerMessage> UpdateFromServerReceived;

        /// <summary>
        /// The message transmission method
        /// </summary>
        /// <param name="tcs">The completion source signalled when the response arrives</param>
        /// <param name="message">The message to send</param>
        /// <returns>A task representing the send operation</returns>
        Task SendMessage(TaskCompletionSource<object> tcs, ProcessHandlerMessage message);
    }
}
