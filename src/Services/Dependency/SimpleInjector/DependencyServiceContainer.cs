/*
 * Wraps a SimpleInjector container behind IDependencyService and maps contract scopes to container
 * lifestyles. Callers register services and then set Ready. Until Ready is true, both Resolve
 * overloads return null without querying the container.
 */
using System;
using pribeRel.Services.Dependency.Contract;
using SimpleInjector;
using SimpleInjector.Advanced;
using Scope = pribeRel.Services.Dependency.Contract.Scope;

namespace pribeRel.Services.Dependency.SimpleInjector {
    public class DependencyServiceContainer : IDependencyService {
        public Boolean Ready { get; set; }

        protected Container Container = new Container();

        /// <summary>
        /// Replaces the container with an empty one, which drops every registration. Ready keeps
        /// its current value.
        /// </summary>
        public void Reset() {
            this.Container?.Dispose();
            this.Container = new Container();
        }

        /// <summary>
        /// SimpleInjector locks a container once it first resolves, and any registration after that
        /// throws.
        /// </summary>
        public bool IsLocked() {
            return Container.IsLocked();
        }

        public void Register<T>(T instance) {
            this.Container.RegisterInstance(typeof(T), instance);
        }

        public void RegisterCollection<T>(Type[] types) where T : class {
            this.Container.Collection.Register<T>(types);
        }

        public void Register<T>(Func<T> factory, Scope scope = Scope.PerRequest) where T : class {
            this.Container.Register(factory, this.GetLifestyle(scope));
        }

        public void Register<I, T>(Scope scope = Scope.PerRequest) where T : I {
            this.Container.Register(typeof(I), typeof(T), this.GetLifestyle(scope));
        }

        public void RegisterConditional<I, T>(string paramName, Scope scope = Scope.PerRequest) where T : I {
            // The registration applies when the consumer's parameter name contains paramName, so
            // "orderRepo" matches "order" but not "Order", because Contains is case-sensitive.
            this.Container.RegisterConditional(typeof(I), typeof(T), this.GetLifestyle(scope), condition => condition.Consumer.Target.Parameter.Name.Contains(paramName));
        }

        public T Resolve<T>() where T : class {
            if (!this.Ready) return null;
            return this.Container.GetInstance<T>();
        }

        public Object Resolve(Type type) {
            if (!this.Ready) return null;
            return this.Container.GetInstance(type);
        }

        /// <summary>
        /// PerRequest maps to Transient, which gives a new instance per resolve. Any other scope
        /// falls through to Singleton.
        /// </summary>
        private Lifestyle GetLifestyle(Scope scope) {
            switch (scope) {
                case Scope.PerRequest:
                    return Lifestyle.Transient;
                default:
                    return Lifestyle.Singleton;
            }
        }
    }
}
