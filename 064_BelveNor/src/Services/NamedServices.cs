/*
 * Caches one container-resolved instance per type and name, so callers using the same name share
 * an object. Both methods lock one dictionary; removing a name lets the next request resolve
 * again.
 */
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveNor.Services
{
	public class NamedServices : INamedServices
	{
		private readonly IContainerProvider ContainerProvider;

		public NamedServices(IContainerProvider containerProvider)
		{
			ContainerProvider = containerProvider;
		}



		private readonly Dictionary<Type, Dictionary<string, object>> Services = new();
        public T GetService<T>(string Name)
        {
			lock (Services)
			{
				if (!Services.ContainsKey(typeof(T)))
				{
					Services.Add(typeof(T), new Dictionary<string, object>());
				}

				if (!Services[typeof(T)].ContainsKey(Name))
				{
					// The name only keys the cache; resolution uses the type alone.
					Services[typeof(T)].Add(Name, ContainerProvider.Resolve<T>());
				}


				return (T)Services[typeof(T)][Name];
			}
        }

        public void RemoveService<T>(string Name)
        {
			lock (Services)
			{
				if (Services.ContainsKey(typeof(T)))
				{
					if (Services[typeof(T)].ContainsKey(Name))
					{
						Services[typeof(T)].Remove(Name);
					}

					if (!Services[typeof(T)].Any())
					{
						// Empty type maps are dropped so unused types do not linger.
						Services.Remove(typeof(T));
					}
				}
			}
        }
    }
}
