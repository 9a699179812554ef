/*
 * Finds diagnostic tests by reflection and runs them against a Device. The constructor sets the
 * application folder as root path, then builds one TestsHolder array per service attribute.
 * StartTests keeps the device and runs the device-management array, counting every test and every
 * failure, and these totals are read after the run. Logging goes to a NullLog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.Tests;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.FileIO;
using JALNOBEX.Common;
using JALNOBEX.Log;

namespace CameraDiagnostics
{
    public class TestManager
    {
        public TestsHolder[] DeviceManagmentTests { get; private set; }
        public TestsHolder[] DeviceIOTests { get; private set; }
        public TestsHolder[] MediaTests { get; private set; }
        public TestsHolder[] EventTests { get; private set; }
        public TestsHolder[] ImagingTests { get; private set; }
        public TestsHolder[] PTZTests { get; private set; }
        public int TestsCount { get; private set; }
        public int FailedTestsCount { get; private set; }
        Device device;
        ILogger log = new NullLog();
        public TestManager()
        {
            TenantInstance<MapPath>.Instance.SetRootPath(MapPath.Relative.ApplicationFolder);
            BuildTests();

        }

        private void BuildTests()
        {
            DeviceManagmentTests = CreateTests(typeof(DeviceManagmentAttribute));
            DeviceIOTests = CreateTests(typeof(DeviceIOAttribute));
            MediaTests = CreateTests(typeof(MediaAttribute));
            EventTests = CreateTests(typeof(EventAttribute));
            ImagingTests = CreateTests(typeof(ImagingAttribute));
            PTZTests = CreateTests(typeof(PTZAttribute));
        }

        public async Task StartTests(Device device)
        {
            if (device == null)
                throw new ArgumentNullException(nameof(device));

            this.device = device;

            await RunTests(DeviceManagmentTests, "DeviceManagment");
        }
        async Task RunTests(TestsHolder[] testsHolder, string serviceName)
        {
            foreach (var tHolder in testsHolder)
            {
                foreach (var test in tHolder.Tests)
                {
                    log.Write(LogLevel.Debug, $"{serviceName}.{tHolder.CategoryName} - {test.Name}, Start test");
                    TestsCount++;
                    // A false result counts as a failure and logs test.Error. An exception thrown
                    // by StartTest is not caught here and ends the run.
                    if (await test.StartTest(device))
                    {
                        log.Write(LogLevel.Debug, $"{serviceName}.{tHolder.CategoryName} - {test.Name}, Test Succeeded");
                        continue;
                    }
                    log.Write(LogLevel.Error, $"{serviceName}.{tHolder.CategoryName} - {test.Name}, Test failed {test.Error}");
                    FailedTestsCount++;
                }
            }
        }      


        /// <summary>
        /// Works in two levels. Each type carrying the service attribute is first tried as a
        /// category attribute: if a category type named XAttribute carries the service attribute,
        /// every concrete class marked [X] goes into a group named "X". A type that no other type
        /// uses as an attribute is itself treated as a test.
        /// </summary>
        TestsHolder[] CreateTests(Type testServiceAttribute)
        {
            var types = GetTypesWith(testServiceAttribute, true);
            var res = new List<TestsHolder>();
            

            var ungrouped = new List<ITest>();

            foreach (var ts in types)
            {
                var innerTypes = GetTypesWith(ts, true);

                var tests = new List<ITest>();
                if (innerTypes.Any())
                {
                    foreach (var tt in innerTypes)
                    {
                        if (!tt.IsAbstract)
                        {
                            // Each test type needs a parameterless constructor and must implement
                            // ITest, or the call or the cast throws.
                            var t = (ITest)Activator.CreateInstance(tt);
                            tests.Add(t);
                        }
                    }
                    // The group is added even when every inner type is abstract, which leaves
                    // Tests empty.
                    res.Add(new TestsHolder() { CategoryName = ts.Name.Replace("Attribute", ""), Tests = tests.ToArray() });
                    continue;
                }
                if (!ts.IsAbstract)
                {
                    var t = (ITest)Activator.CreateInstance(ts);
                    ungrouped.Add(t);
                }
            }
            // This group has a null CategoryName, so its log lines read "service. - name".
            if (ungrouped.Any())
                res.Add(new TestsHolder() { Tests = ungrouped.ToArray() });
            
            return res.ToArray();
        }


        IEnumerable<Type> GetTypesWith(Type ts, bool inherit)
        {
            // Every loaded assembly is scanned on each call. Because inherit is true, an attribute
            // placed on a base class also counts.
            return from a in AppDomain.CurrentDomain.GetAssemblies()
                   from t in a.GetTypes()
                   where t.IsDefined(ts, inherit)
                   select t;
        }
    }

    public class TestsHolder
    {
        public string CategoryName { get; set; }
        public ITest[] Tests { get; set; }
    }
}
