/*
 * Checks how ConditionBuilder and Condition.Create turn schedule and event recording settings into
 * condition trees. It also checks how EventKeyValuesContainer collects the key values pinned by
 * their children: which operators count, and how bad or repeated values are refused. A last test
 * reaches a runtime condition type by reflection. It checks that this type tracks the active state
 * per source and reports only changes of the overall result.
 */
using System;
using System.Linq;
using System.Reflection;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Types;
using JALNOBEX.Rules;
using JALNOBEX.Rules.Conditions;
using JALNOBEX.Rules.Keys;
using Xunit;

namespace JALNOBEX.Tests.NvrTypes
{
    public class RuleConditionsTests
    {
        /// <summary>
        /// Feeds each direct child of the condition, in order, into one fresh container.
        /// </summary>
        private static EventKeyValuesContainer KeysOf(Condition condition)
        {
            var keys = new EventKeyValuesContainer();
            foreach (var child in condition.Conditions)
                keys.Update(child);
            return keys;
        }

        [Fact]
        public void ScheduleConditionMatchesTheActiveStartOfItsSchedule()
        {
            var id = Guid.NewGuid();

            var condition = ConditionBuilder.ScheduleCondition(id);
            var keys = KeysOf(condition);

            Assert.Equal(Operators.And, condition.Operator);
            Assert.Equal(ConditionScope.SingleEvent, condition.Scope);
            Assert.True(keys.IsFull);
            Assert.True(keys.IsSchedule);
            Assert.Equal(EventState.Active, keys.EventState);
            Assert.Equal(id, keys.SourceId);
        }

        [Fact]
        public void ScheduleConditionOfSeveralSchedulesOrsTheirIds()
        {
            var ids = new[] { Guid.NewGuid(), Guid.NewGuid() };

            // The last child is an Or holding one Equal condition per schedule id, in the order
            // given, with each id compared as a string.
            var or = ConditionBuilder.ScheduleCondition(ids).Conditions.Last();

            Assert.Equal(Operators.Or, or.Operator);
            Assert.Equal(ids.Select(i => i.ToString()), or.Conditions.Select(c => c.TargetValue));
            Assert.All(or.Conditions, c => Assert.Equal(Operators.Equal, c.Operator));
        }

        [Fact]
        public void EventRecordingConditionBecomesAnAndOfItsKeysWithoutAnEmptySourceId()
        {
            var condition = Condition.Create(new EventRecordingCondition
            {
                SourceType = SourceType.Device, EventType = EventType.DigitalInput, EventState = EventState.Started
            });
            var keys = KeysOf(condition);

            Assert.Equal(Operators.And, condition.Operator);
            // No SourceId is set, so only three children appear, in this order, yet the keys still
            // count as full.
            Assert.Equal(new[] { "EventState", "EventType", "SourceType" }, condition.Conditions.Select(c => c.MemberName));
            Assert.True(keys.IsFull);
            Assert.False(keys.IsSchedule);
            Assert.Null(keys.SourceId);
        }

        [Fact]
        public void OnlyEqualityOperatorsPinAKey()
        {
            var keys = new EventKeyValuesContainer();

            // Regex and Or conditions do not pin a value, so neither key is set.
            keys.Update(new Condition { MemberName = "EventType", Operator = Operators.Regex, TargetValue = "VMD" });
            keys.Update(new Condition { MemberName = "EventState", Operator = Operators.Or, TargetValue = "On" });

            Assert.Null(keys.EventType);
            Assert.Null(keys.EventState);
            Assert.False(keys.IsFull);
        }

        [Fact]
        public void BadConditionValueIsRejected()
        {
            var keys = new EventKeyValuesContainer();

            // The value that does not parse is named as ParamName.
            var e = Assert.Throws<ArgumentException>(() => keys.Update(Predicate("EventType", "NoSuchEvent")));

            Assert.Equal("NoSuchEvent", e.ParamName);
        }

        [Fact]
        public void SecondValueForTheSameKeyIsRejected()
        {
            var keys = new EventKeyValuesContainer();
            keys.Update(Predicate("SourceType", "Device"));

            // Refusing the second value leaves the first in place.
            var e = Assert.Throws<TooManyValuesException>(() => keys.Update(Predicate("SourceType", "NVR")));

            Assert.Equal("SourceType", e.ParamName);
            Assert.Equal(SourceType.Device, keys.SourceType);
        }

        [Fact]
        public void SingleEventConditionIsTrueWhileAnySourceMatchesAndReportsOnlyChanges()
        {
            var type = typeof(Rule).Assembly.GetType("JALNOBEX.Rules.State.SingleEventRuntimeCondition");
            // The runtime condition is built with a predicate that treats On as active. Evaluate
            // returns whether the overall state changed.
            var runtime = Activator.CreateInstance(type, new Func<SystemEvent, bool>(e => e.EventState == EventState.On));
            var evaluate = type.GetMethod("Evaluate");
            var state = type.GetProperty("State");
            Func<Guid, EventState, bool> push = (source, s) => (bool)evaluate.Invoke(runtime, new object[] { new SystemEvent { SourceId = source, EventState = s } });
            Guid a = Guid.NewGuid(), b = Guid.NewGuid();

            // Trace: a On turns the state true (a change, so true). b On keeps it true (false). a
            // Off leaves b on (false). b Off turns it false (true).
            Assert.True(push(a, EventState.On));
            Assert.False(push(b, EventState.On));
            Assert.False(push(a, EventState.Off));
            Assert.True((bool)state.GetValue(runtime));
            Assert.True(push(b, EventState.Off));
            Assert.False((bool)state.GetValue(runtime));
        }

        private static Condition Predicate(string member, string value)
        {
            // A single Equal predicate on one member, with no scope.
            return ConditionBuilder.Create(ConditionScope.None).Predicate(member, Operators.Equal, value);
        }
    }
}
