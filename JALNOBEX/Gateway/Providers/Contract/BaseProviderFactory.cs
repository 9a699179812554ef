/*
 * Base for factories that create providers of type T, with default metadata that subclasses may
 * override. Each instance builds a Config from the assembly that holds its runtime type. Models
 * therefore lists the entries matching T from that assembly's data file.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Gateway.Providers.Contract
{
    public abstract class BaseProviderFactory<T>
    {
        private Config config;

        public virtual string Description
        {
            get { return ""; }
        }

        public virtual long Id
        {
            get { return 1; }
        }      

        public virtual string Name
        {            
            get { return ""; }
        }
        
        public virtual Version ProviderVersion
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public abstract T ProviderCreate(Guid Id, Log.ILogger log);

        /// <summary>
        /// Each access re-reads the loaded document and builds a new dictionary.
        /// </summary>
        public virtual Dictionary<Guid, ModelInfo> Models
        {
            get { return config.GetModelInfo(typeof(T)); }
        }

        protected BaseProviderFactory()
        {
            config = new Config(GetType().Assembly.Location);
        }
    }    
}
