/*
 * Turns a collection of adapters into a web service array by calling each element's non-public
 * instance ToWebService method through reflection.
 */
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    static class ObjectConverter
    {
        public static T[] ToWebService<T, S>(ICollection<S> list) where T : class
        {
            int size = list.Count;
            T[] array = new T[size];
            if (size > 0)
            {
                // The method is looked up on the first element's type only, so every element must
                // be of that type. An empty collection skips the lookup and yields an empty array.
                MethodInfo method = list.ElementAt(0).GetType().GetMethod("ToWebService",
                     BindingFlags.Instance | BindingFlags.NonPublic);
                for (int i = 0; i < size; i++)
                {
                    array[i] = method.Invoke(list.ElementAt(i), null) as T;
                }
            }

            return array;
        }
    }
}
