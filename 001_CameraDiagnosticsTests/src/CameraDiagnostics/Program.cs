using JALNOBEX.NVR.Types;


namespace CameraDiagnostics
{
	class Program
	{
		static void Main(string[] args)
		{
			// Camera settings are fixed here. Init must finish before the tests start, because
			// they use the handler it creates.
			var device = new Device()
			{
                Host = "10.10.20.113",
                Port = 80,
                UserName = "root",
                Password = "<password>",
                ProviderIdentifier = ProviderIdentifier.Onvif // PointGrey is using onvif...
            };
            device.Init().Wait();
            var man = new TestManager();
            man.StartTests(device).Wait();
		}
	}
}
