using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace JALNOBEX.Common.Serialization
{
    /// <summary>
    /// Custome serializer working with DataContractSerializer allowing configurable knowntypes.
    /// </summary>
    public class JalnobexTypeSerializer
    {
        /// <summary>
        /// The types mapping.
        /// </summary>
        private ConcurrentDictionary<Type, ConcurrentBag<Type>> typesMapping = new ConcurrentDictionary<Type, ConcurrentBag<Type>>();

        /// <summary>
        /// Add a known type to the serializer.
        /// </summary>
        /// <param name="sourceType">The type.</param>
        /// <param name="targetTypes">Known types.</param>
        public void AddKnowType(Type sourceType, params Type[] targetTypes)
        {
            this.AddKnowType(sourceType, targetTypes, new HashSet<Type>());
        }

        /// <summary>
        /// Add a known type to the serializer, skipping target types already expanded.
        /// </summary>
        /// <param name="sourceType">The type.</param>
        /// <param name="targetTypes">Known types.</param>
        /// <param name="visited">Target types whose attributes were already expanded.</param>
        private void AddKnowType(Type sourceType, Type[] targetTypes, HashSet<Type> visited)
        {
            // add the type itself
            typesMapping.AddOrUpdate(sourceType, t => new ConcurrentBag<Type>(targetTypes), (t, l) =>
            {
                // Updating appends to the bag without checking, so calling again with the same
                // types adds duplicates.
                targetTypes.ForEach(l.Add);
                return l;
            });

            // add the array type of itself
            if (!sourceType.IsArray)
            {
                // The array form of the type gets the same known types, so T[] deserializes
                // polymorphic elements too.
                typesMapping.AddOrUpdate(sourceType.MakeArrayType(), t => new ConcurrentBag<Type>(targetTypes), (t, l) =>
                {
                    targetTypes.ForEach(l.Add);
                    return l;
                });
            }

            // check target known types
            foreach (Type targetType in targetTypes)
            {
                // Each target type's own KnownType attributes are added recursively; a target
                // type already expanded is skipped.
                if (!visited.Add(targetType))
                {
                    continue;
                }
                KnownTypeAttribute[] knowns = targetType.GetCustomAttributes(typeof(KnownTypeAttribute), false) as KnownTypeAttribute[];
                if (knowns != null && knowns.Any())
                {
                    List<Type> subTypes = new List<Type>();
                    foreach (KnownTypeAttribute known in knowns)
                    {
                        if (known.Type != null)
                        {
                            subTypes.Add(known.Type);
                        }
                        else if (!string.IsNullOrEmpty(known.MethodName))
                        {
                            // The method named by a KnownType attribute must be static
                            // with no parameters, and must return an IEnumerable of Type; a null
                            // return throws here.
                            var types = (IEnumerable<Type>)targetType.InvokeMember(known.MethodName, BindingFlags.InvokeMethod | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
                            foreach (var type in types)
                            {
                                if (type != null)
                                {
                                    subTypes.Add(type);
                                }
                            }
                        }
                    }

                    this.AddKnowType(targetType, subTypes.ToArray(), visited);
                }
            }
        }

        /// <summary>
        /// Get the know types for the given type.
        /// </summary>
        /// <param name="type">The given type.</param>
        /// <returns>Collection of subtypes if any.</returns>
        public IEnumerable<Type> GetKnowTypes(Type type)
        {
            return GetKnowTypes(type, new HashSet<Type>());
        }

        private IEnumerable<Type> GetKnowTypes(Type type, HashSet<Type> visited)
        {
            // Walks the mapping recursively and flattens the known types through a HashSet, so
            // duplicates drop out; a type already walked is not walked again.
            if (visited.Add(type) && typesMapping.TryGetValue(type, out ConcurrentBag<Type> knowTypes))
            {
                HashSet<Type> tmp = new HashSet<Type>(knowTypes);

                // collect know types
                knowTypes.ForEach(know => GetKnowTypes(know, visited).ForEach(single =>
                {
                    tmp.Add(single);
                }));

                return tmp;
            }
            else
            {
                // An unmapped type is reported as its own only known type.
                return new Type[] { type };
            }
        }

        /// <summary>
        /// Serialize and object into string.
        /// </summary>
        /// <typeparam name="T">The type of the object.</typeparam>
        /// <param name="obj">The object.</param>
        /// <returns>Serialize object as string.</returns>
        public string DataContractSerialize<T>(T obj)
        {
            // Passes the direct known types of T, as DataContractDeserialize does.
            if (typesMapping.TryGetValue(typeof(T), out ConcurrentBag<Type> knowTypes))
            {
                return SerializationHelper.DataContractSerialize(obj, typeof(T), knowTypes);
            }
            return SerializationHelper.DataContractSerialize<T>(obj);
        }

        /// <summary>
        /// Deserialize object of a given type (including its known types) from a string.
        /// </summary>
        /// <typeparam name="T">The type of the object.</typeparam>
        /// <param name="xml">The serialized object as string.</param>
        /// <returns>The object.</returns>
        public T DataContractDeserialize<T>(string xml)
        {
            if (typesMapping.TryGetValue(typeof(T), out ConcurrentBag<Type> knowTypes))
            {
                // Only the direct known types of T are passed; nested types reach the serializer
                // through the extra mapping entries added for each target.
                return (T)SerializationHelper.DataContractDeserialize(xml, typeof(T), knowTypes);
            }
            else
            {
                return (T)SerializationHelper.DataContractDeserialize(xml, typeof(T));
            }
        }
    }
}
