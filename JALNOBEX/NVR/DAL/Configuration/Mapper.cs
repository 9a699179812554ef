using System;
using System.Collections.Generic;
using AutoMapper;

namespace JALNOBEX.NVR.DAL.Configuration
{
    /// <summary>
    /// The static mapping calls of AutoMapper 4 (Mapper.CreateMap, Mapper.Map) over AutoMapper 8:
    /// the data classes register their maps one by one in their constructors, so the maps are
    /// gathered in one configuration and the mapper is built from it when a new map was added.
    /// As in AutoMapper 4, creating a map that exists returns the existing one.
    /// </summary>
    public static class Mapper
    {
        private static readonly object locker = new object();
        private static readonly AutoMapper.Configuration.MapperConfigurationExpression configuration = new AutoMapper.Configuration.MapperConfigurationExpression();
        private static readonly Dictionary<Tuple<Type, Type>, object> maps = new Dictionary<Tuple<Type, Type>, object>();
        private static IMapper mapper;

        public static IMappingExpression<TSource, TDestination> CreateMap<TSource, TDestination>()
        {
            lock (locker)
            {
                var key = Tuple.Create(typeof(TSource), typeof(TDestination));
                object map;
                if (!maps.TryGetValue(key, out map))
                {
                    map = configuration.CreateMap<TSource, TDestination>();
                    maps.Add(key, map);
                    mapper = null;
                }
                return (IMappingExpression<TSource, TDestination>)map;
            }
        }

        public static TDestination Map<TDestination>(object source)
        {
            IMapper current;
            lock (locker)
            {
                if (mapper == null)
                {
                    mapper = new MapperConfiguration(configuration).CreateMapper();
                }
                current = mapper;
            }
            return current.Map<TDestination>(source);
        }
    }
}
