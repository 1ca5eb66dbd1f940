using System;
using System.Reflection;

namespace torneTec.Common.AssemblyLoader
{
    /// <summary>
    /// Creates objects of types that are known by name only.
    /// </summary>
    public static class AssemblyLoad
    {
        /// <summary>
        /// Creates an object of the type named <paramref name="typeName"/> found among the
        /// assemblies loaded in the current application domain.
        /// </summary>
        /// <typeparam name="T">Type the created object is returned as.</typeparam>
        /// <param name="typeName">Full name of the type to create.</param>
        /// <param name="args">Arguments handed to the constructor.</param>
        /// <returns>The created object.</returns>
        /// <exception cref="TypeLoadException">No loaded assembly holds the type.</exception>
        /// <remarks>An exception of the constructor reaches the caller as it was thrown.</remarks>
        public static T CreateObjectEx<T>(string typeName, object[] args)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName, false);
                if (type != null)
                {
                    return (T)Activator.CreateInstance(
                        type,
                        BindingFlags.Public | BindingFlags.Instance | BindingFlags.DoNotWrapExceptions,
                        null,
                        args,
                        null);
                }
            }

            throw new TypeLoadException(String.Format("The type '{0}' is not found in the loaded assemblies.", typeName));
        }
    }
}
