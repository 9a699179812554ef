/*
 * Plain data holder for a server's connection settings: type, host, port, HTTPS flag, IP version,
 * username and password, with no behaviour of its own.
 */
using System;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Configuration {
	public class ClusterServer{
		public string Id { get; set; }
		public	Int32 Type { get; set; }
        public Int32 Port {get; set;}
        public bool IsHttps{get; set;}
        public Int32 IPVersion{get; set;}
        public string Host{get; set;}
        public string Username{get; set;} 
		public string Password { get; set; }
    }
}
