using JALNOBEX.NVR.Types;


namespace CameraDiagnostics
{
	class Program
	{
		static void Main(string[] args)
		{
			// Camera settings are fixed here, but the host and the port may come from the first two
			// arguments. Init must finish before the tests start, because they use the handler it creates.
			var device = new Device()
			{
                Host = args.Length > 0 ? args[0] : "10.10.20.113",
                Port = args.Length > 1 ? int.Parse(args[1]) : 80,
                UserName = "root",
                Password = "<password>",
                ProviderIdentifier = ProviderIdentifier.Onvif // PointGrey is using onvif...
            };
            device.Init().Wait();
            var man = new TestManager();
            man.StartTests(device).Wait();
            System.Console.WriteLine($"Tests: {man.TestsCount}, failed: {man.FailedTestsCount}");
		}
	}
}
