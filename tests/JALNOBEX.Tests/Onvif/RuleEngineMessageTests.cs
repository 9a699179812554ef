/*
 * Checks the wire shape of one rule engine operation: a GetSupportedRules request serialized as
 * SOAP 1.2 with WS-Addressing must carry a single body element in the analytics namespace, holding
 * exactly one ConfigurationToken child whose text is the token passed in.
 */
using System.Linq;
using System.ServiceModel.Channels;
using System.Xml.Linq;
using JALNOBEX.Onvif.Contract.Rule;
using Xunit;

namespace JALNOBEX.Tests.Onvif
{
    public class RuleEngineMessageTests
    {
        private static readonly XNamespace Tan = "http://www.onvif.org/ver20/analytics/wsdl";
        private static readonly XNamespace Env = OnvifWire.Soap12;

        [Fact]
        public void GetSupportedRulesIsWrittenAsATanGetSupportedRulesWithItsToken()
        {
            var formatter = OnvifWire.Formatter<AsyncRuleEnginePortContract>("GetSupportedRules");

            var body = OnvifWire.Text(formatter.SerializeRequest(MessageVersion.Soap12WSAddressing10, new object[] { "VideoAnalytics_1" }))
                .Element(Env + "Body").Elements().Single();

            Assert.Equal(Tan + "GetSupportedRules", body.Name);
            Assert.Equal(Tan + "ConfigurationToken", body.Elements().Single().Name);
            Assert.Equal("VideoAnalytics_1", body.Elements().Single().Value);
        }
    }
}
