/*
 * Small reflection-based container. RegisterType records interface-to-concrete pairs; Resolve
 * finds a matching registration, builds it with Activator by recursively resolving each parameter
 * of its first constructor, and caches that instance for reuse. A request for IEnumerable<T>
 * returns a new List<T> with one instance per registration keyed exactly by T. Dispose disposes
 * every cached instance that implements IDisposable and clears all registrations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Connectivity.Explorer.JobHandler.ExtractBOM
{
    public interface IContainer : IDisposable
    {
        void RegisterType<TType, TConcrete>();
        TType Resolve<TType>();
    }

    public class TypeNotRegisteredException : Exception
    {
        public TypeNotRegisteredException(string message)
            : base(message)
        {
        }
    }

    public class ClassFactory : IContainer
    {
        private readonly List<RegisteredObject> _registeredObjects = new List<RegisteredObject>();

        /// <summary>
        /// One registration plus its single cached instance; Instance stays null until first
        /// resolved and is reset to null on Dispose.
        /// </summary>
        private class RegisteredObject : IDisposable
        {
            public RegisteredObject(Type typeToResolve, Type concreteType)
            {
                TypeToResolve = typeToResolve;
                ConcreteType = concreteType;
            }

            public Type TypeToResolve { get; private set; }
            public Type ConcreteType { get; private set; }
            public object Instance { get; private set; }

            public void CreateInstance(params object[] args)
            {
                Instance = Activator.CreateInstance(ConcreteType, args);
            }

            public void Dispose()
            {
                if (Instance is IDisposable)
                {
                    var typedInstance = Instance as IDisposable;
                    typedInstance.Dispose();
                }
                Instance = null;
            }
        }

        public void RegisterType<TType, TConcrete>()
        {
            // Duplicates are allowed; single resolution takes the first match, while an
            // IEnumerable request gets all entries with that exact key.
            _registeredObjects.Add(new RegisteredObject(typeof(TType), typeof(TConcrete)));
        }

        public TType Resolve<TType>()
        {
            return (TType)ResolveObject(typeof(TType));
        }

        public void Dispose()
        {
            _registeredObjects.ForEach(o => o.Dispose());
            _registeredObjects.Clear();
        }

        private object ResolveObject(Type type)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>))
            {
                return ResolveEnumerable(type);
            }
            // Takes the first entry in registration order that is either keyed by the requested
            // type or has a concrete type assignable to it, so an earlier assignable entry wins
            // over a later exact key.
            var registeredObject = _registeredObjects.FirstOrDefault(o => IsRegistered(o, type));
            if (registeredObject == null)
            {
                throw new TypeNotRegisteredException(string.Format("The type {0} has not been registered", type.Name));
            }
            return CreateInstance(registeredObject);
        }

        private bool IsRegistered(RegisteredObject registeredObject, Type type)
        {
            return registeredObject.TypeToResolve == type || type.IsAssignableFrom(registeredObject.ConcreteType);
        }


        private IEnumerable ResolveEnumerable(Type type)
        {
            var genericType = type.GetGenericArguments()[0];
            // Only exact keys count here, unlike single resolution.
            var requested = _registeredObjects.Where(o => o.TypeToResolve == genericType).ToList();
            var listType = typeof(List<>).MakeGenericType(genericType);
            var list = (IList)Activator.CreateInstance(listType);
            requested.ForEach(t => list.Add(CreateInstance(t)));
            return list;
        }

        private object CreateInstance(RegisteredObject registeredObject)
        {
            // Returning the cached instance makes each registration a single shared object for the
            // container's lifetime.
            if (registeredObject.Instance != null)
            {
                return registeredObject.Instance;
            }

            var parameters = ResolveConstructorParameters(registeredObject);

            registeredObject.CreateInstance(parameters.ToArray());
            return registeredObject.Instance;
        }

        private IEnumerable<object> ResolveConstructorParameters(RegisteredObject registeredObject)
        {
            // Uses the first constructor reflection returns. The Select is lazy and runs when
            // CreateInstance calls ToArray, so each parameter is resolved just before construction
            // through the same matching as Resolve.
            return registeredObject.ConcreteType.GetConstructors().First().GetParameters().Select(parameter => ResolveObject(parameter.ParameterType));
        }
    }
}
