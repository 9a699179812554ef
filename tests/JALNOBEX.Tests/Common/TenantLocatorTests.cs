/*
 * Checks TenantLocator: unregistered concrete classes are created on first Resolve and then
 * shared, Register replaces an earlier instance, named instances come from their factory once,
 * TenantInstance exposes the resolved object, and with multi-tenancy on each tenant id gets its
 * own instances. The locator's settings are static, so these tests run in a collection of their
 * own.
 */
using System;
using JALNOBEX.Common;
using Xunit;

namespace JALNOBEX.Tests.Common
{
    /// <summary>
    /// Disabling parallelization keeps other collections from running while these tests switch the
    /// static tenant settings.
    /// </summary>
    [CollectionDefinition("TenantLocator", DisableParallelization = true)]
    public class TenantLocatorCollection
    {
    }

    [Collection("TenantLocator")]
    public class TenantLocatorTests
    {
        public class Unregistered
        {
            /// <summary>
            /// Static, so it counts constructions across the whole test run; the assertion of 1
            /// holds only if nothing else resolves this class.
            /// </summary>
            public static int Created;
            public Unregistered() { Created++; }
        }

        public class Service { }

        public abstract class AbstractService { }

        public class Singleton : TenantInstance<Singleton>
        {
            public Singleton() : base("Tests.Singleton") { }
        }

        [Fact]
        public void AnUnregisteredClassIsCreatedOnceAndThenShared()
        {
            var first = TenantLocator.Resolve<Unregistered>();
            var second = TenantLocator.Resolve<Unregistered>();

            Assert.Same(first, second);
            Assert.Equal(1, Unregistered.Created);
        }

        [Fact]
        public void ARegisteredInstanceReplacesTheOneResolvedBefore()
        {
            var created = TenantLocator.Resolve<Service>();
            var registered = new Service();

            // Register returns the instance given, which from then on replaces the one created by
            // the earlier Resolve.
            Assert.Same(registered, TenantLocator.Register(registered));
            Assert.Same(registered, TenantLocator.Resolve<Service>());
            Assert.NotSame(created, TenantLocator.Resolve<Service>());
        }

        [Fact]
        public void AnUnregisteredTypeThatCannotBeCreatedThrows()
        {
            // An abstract class cannot be constructed, so resolving it without a registration
            // throws.
            Assert.Throws<InvalidOperationException>(() => TenantLocator.Resolve<AbstractService>());
        }

        [Fact]
        public void ANamedInstanceIsMadeByItsFactoryOnlyOnce()
        {
            var calls = 0;
            Func<string, Service> factory = name => { calls++; return new Service(); };

            var first = TenantLocator.Resolve("Tests.Named", factory);
            var second = TenantLocator.Resolve("Tests.Named", factory);

            Assert.Same(first, second);
            Assert.Equal(1, calls);
        }

        [Fact]
        public void TenantInstanceIsTheInstanceTheLocatorResolves()
        {
            Assert.Same(TenantLocator.Resolve<Singleton>(), Singleton.Instance);
        }

        [Fact]
        public void EachTenantHasItsOwnInstancesWhenMultiTenant()
        {
            var tenantA = Guid.NewGuid();
            var tenantB = Guid.NewGuid();
            try
            {
                TenantLocator.IsMultiTenant = true;

                TenantLocator.TenantId = tenantA;
                var a = TenantLocator.Resolve<Service>();
                TenantLocator.TenantId = tenantB;
                var b = TenantLocator.Resolve<Service>();
                // Switching back to the first tenant id finds that tenant's instance again.
                TenantLocator.TenantId = tenantA;

                Assert.NotSame(a, b);
                Assert.Same(a, TenantLocator.Resolve<Service>());
            }
            finally
            {
                // Resets the tenant id and turns multi-tenancy off even when an assertion fails,
                // so later tests do not inherit either tenant.
                TenantLocator.TenantId = Guid.Empty;
                TenantLocator.IsMultiTenant = false;
            }
        }

        [Fact]
        public void ResolveLogGivesALoggerThatWrites()
        {
            var log = TenantLocator.ResolveLog("Tests.Log");

            Assert.True(log.IsEnabledFor(JALNOBEX.Log.LogLevel.ERROR));
            log.Error("TenantLocatorTests - a logged error {0}", 1);
        }
    }
}
