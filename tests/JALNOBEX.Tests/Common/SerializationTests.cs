/*
 * Checks that the type serializer, once TimeCondition is registered as a known subtype of
 * Condition, writes a TimeCondition through the base-typed call and reads it back as a
 * TimeCondition that keeps both the inherited Name and its own Hour.
 */
using System.Runtime.Serialization;
using JALNOBEX.Common.Serialization;
using Xunit;

namespace JALNOBEX.Tests.Common
{
    public class SerializationTests
    {
        [DataContract]
        public class Condition
        {
            [DataMember]
            public string Name { get; set; }
        }

        [DataContract]
        public class TimeCondition : Condition
        {
            [DataMember]
            public int Hour { get; set; }
        }

        [Fact]
        public void AValueOfARegisteredDerivedTypeIsWrittenAndReadBackAsItsBase()
        {
            var serializer = new JalnobexTypeSerializer();
            serializer.AddKnowType(typeof(Condition), typeof(TimeCondition));

            string xml = serializer.DataContractSerialize<Condition>(new TimeCondition { Name = "night", Hour = 22 });
            var read = Assert.IsType<TimeCondition>(serializer.DataContractDeserialize<Condition>(xml));

            Assert.Equal(("night", 22), (read.Name, read.Hour));
        }
    }
}
