using System;
using System.Threading.Tasks;

namespace Jalnetro.Components.Common.CheckIt
{
    /// <summary>
    /// Provides a well-defined base on which to construct
    /// custom grammar-checking providers
    /// </summary>
    public interface IGrammarProvider : IDisposable
    {
        /// <summary>
        /// Gets the reas for validation failure.
        /// </summary>
        string LastInitializationFailureReason { get; }
        /// <summary>
        /// Attempts to initalise the grammar-checking provider hosted by the provider.
        /// </summary>
        /// <param name="urlKey">The (optional) key for accessing
        /// the grammar-checking provider</param>
        /// <returns>True if grammar-checker is available; false otherwise</returns>
        bool Initialize(string urlKey);
        /// <summary>
        /// Asynchronously attempts to initalise the grammar-checking provider hosted by the provider.
        /// </summary>
        /// <param name="urlKey">The (optional) key for accessing
        /// the grammar-checking provider</param>
        /// <returns>A task indicating if the grammar-checker was successfully created</returns>
        Task<bool> InitializeAsync(string urlKey);
        /// <summary>
        /// Accepts input paragraphs for checking, preferably with
        /// grammar-check enabled (if set; this may however not work
        /// with some tools)
        /// </summary>
        /// <param name="paragraphs">The list of paragraphs for check</param>
        /// <param name="languageCode">The language code</param>
        /// <param name="grammarCheck">Whether grammar-check is enabled</param>
        /// <returns>An array of <see cref="Results"/> objects with the details of the checking process</returns>
        Task<Results[]> CheckGrammarAsync(string[] paragraphs, string languageCode, bool grammarCheck);
    }
}
