/*
 * Static registry that maps an interface type to one container object; a single lock guards both
 * reads and writes.
 */
using System;
using System.Collections.Generic;

namespace ObmeMex.Domain
{
    /// <summary>
    /// Хранилище контейнеров зависимостей по интерфейсу.
    /// </summary>
    public static class ContainerKernel
    {
        private static readonly object Sync = new object();
        private static readonly Dictionary<Type, object> Containers = new Dictionary<Type, object>();

        public static void SetContainer<TInterface, TImpl>(TImpl container) where TImpl : TInterface
        {
            lock (Sync)
            {
                // Registering again under the same interface replaces the earlier container.
                Containers[typeof(TInterface)] = container;
            }
        }

        public static T GetContainer<T>()
        {
            lock (Sync)
            {
                object container;
                // Asking for a type before SetContainer has registered it throws
                // InvalidOperationException.
                if (!Containers.TryGetValue(typeof(T), out container))
                    throw new InvalidOperationException(string.Format("Контейнер {0} не задан.", typeof(T).Name));
                // The cast holds because SetContainer stores, under typeof(TInterface), only TImpl
                // values that implement TInterface.
                return (T)container;
            }
        }
    }
}
