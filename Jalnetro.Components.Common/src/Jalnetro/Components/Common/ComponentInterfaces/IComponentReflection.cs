using System;
using System.Collections.Generic;
using System.Reflection;

namespace Jalnetro.Components.Common.ComponentInterfaces
{
    /// <summary>
    /// Defines the interface for a Reflection component interface.
    /// It specifies a generic component logger interface to be used.
    /// </summary>
    /// <typeparam name="T">A generic component logger type.</typeparam>
    public interface IComponentReflection<T> : IDisposable
    {
        /// <summary>
        /// Gets a method from the Target object using a method name and an array of parameter types
        /// </summary>
        /// <param name="methodName">The name of the method to get</param>
        /// <param name="parameterTypes">The array of parameter types of the method to get</param>
        /// <returns>The MethodInfo object for the specified method, or null, if the specified method was not found
        /// </returns>
        MethodInfo GetMethod(string methodName, Type[] parameterTypes);

        /// <summary>
        /// Retreives the available Jalnetro.Common type mappings, and the corresponding 
        /// target component's object types that can be used for component interop
        /// </summary>
        /// <returns>A read-only dictionary of type mappings, where key is the type name
        /// (i.e. string representation of Jalnetro.Common types interface/type), and the value is the
        /// corresponding object type within the target component, that implements the interface/type</returns>
        IReadOnlyDictionary<string, Type> GetTypeMappings();

        /// <summary>
        /// If the target object has a property that allows setting a custom component logger,
        /// the method sets the logger
        /// </summary>
        /// <param name="logger">A generic type parameter defining the custom logger object type for the targeted component</param>
        /// <returns>True if the logger was set; false otherwise</returns>
        bool SetLogger(T logger);
    }
}
