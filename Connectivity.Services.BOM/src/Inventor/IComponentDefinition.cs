using System;

namespace Connectivity.Services.BOM.Inventor
{
	/// <summary>
	/// Defines the common members of all assembly component definitions.
	/// </summary>
	public interface IComponentDefinition : IDisposable
  {
    /// <summary>
    /// Determines whether an <see cref="Inventor.ComponentDefinition" /> is set.
    /// </summary>
    bool IsSet { get; }

    /// <summary>
    /// Determines whether an <see cref="Inventor.ComponentDefinition" /> is factory.
    /// </summary>
    bool IsFactory { get; }

		/// <summary>
		///	Gets the Inventor definition.
		/// </summary>
		/// <typeparam name="T">The target definition interface.</typeparam>
		/// <returns>The definition object if definitions match.</returns>
		T GetDefinition<T>() where T : class;
  }
}
