using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Jalnetro.Components.Common.SharedComponents.ProcessHandler
{
    /// <summary>
    /// Defines the mock component interface
    /// </summary>
    public interface IMockComponent : IDisposable
    {
        ///<summary>
        /// Delegate for the MockEvent event. When invoked, the event class converts the contents of any event argument into a case-sensitive string
        /// that can be passed from Jalnetro.Components assembly to the invoking object's (e.g. TTS) corresponding assembly. The resultant string 
        /// can then be injected to recreate the actual parameter object (by way of a constructor) that the parameter
        /// refers to. Therefore, the string should be the full, case-sensitive class name of the object, excluding the assembly.
        ///</summary>
        event EventHandler MockEventFired;

        /// <summary>
        /// Triggers mock event from the mock component
        /// </summary>
        /// <returns>The state of event trigger</returns>
        Task<bool> TriggerMockEvent();

        /// <summary>
        /// Reverses a string and returns reversed string back to the client
        /// </summary>
        /// <param name="input">The string to be reversed</param>
        /// <returns>The reversed string</returns>
        Task<string> ReverseString(string input);

        /// <summary>
        /// Checks the string parameter passed to it to see if it is a Palindrome
        /// </summary>
        /// <param name="textToCheck">The text to check</param>
        /// <returns>Whether the text is a palindrome</returns>
        Task<bool> IsStringPalindrome(string textToCheck);

        /// <summary>
        /// Adds the numbers passed to it and returns computed
        /// result to the caller
        /// </summary>
        /// <param name="number1">The first number to add</param>
        /// <param name="number2">The second number to add</param>
        /// <returns>The calculated output from number 1 and number 2</returns>
        Task<int> AddNumbers(int number1, int number2);

        /// <summary>
        /// Accepts a list of numbers and returns the sum of those numbers
        /// </summary>
        /// <param name="numbers">List of numbers to be added</param>
        /// <returns>the sum of those numbers as a result</returns>
        Task<int> AddNumbers(IEnumerable<int> numbers);
    }
}
