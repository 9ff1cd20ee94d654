using System;

namespace pribeRel.Services.Dependency.Contract
{
    /// <summary>
    /// How long a registered service lives: PerRequest makes a new one for each resolve, the others keep one instance
    /// </summary>
    public enum Scope
    {
        PerRequest,
        Request,
        Transient,
        Singleton
    }

    public interface IDependencyService
    {
        bool Ready { get; set; }

        void Reset();

        bool IsLocked();

        void Register<T>(T instance);

        void RegisterCollection<T>(Type[] types) where T : class;

        void Register<T>(Func<T> factory, Scope scope = Scope.PerRequest) where T : class;

        void Register<I, T>(Scope scope = Scope.PerRequest) where T : I;

        void RegisterConditional<I, T>(string paramName, Scope scope = Scope.PerRequest) where T : I;

        T Resolve<T>() where T : class;

        object Resolve(Type type);
    }
}
